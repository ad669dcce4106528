/*
 * Editor panel for explanation slides, which have a title and a rich-text body instead of answer
 * choices. The constructor hides the answer grid and docks a ConstantFontTextBox in its place,
 * styled like the question box and wired to spell checking and the decision base's shared
 * hyperlink commands. UpdateDecision loads the current slide's body into the box and remembers
 * that slide. The focus handlers make the box the ribbon's active RTF editor and, on losing focus,
 * write its RTF back to the remembered slide.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Zaldaren.Design;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.UI.Decision;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Windows.Forms;
using Zaldaren.Windows.Forms.Spelling;

namespace Zaldaren.Quizmaker.Forms
{
	/// <summary>
	/// Summary description for explanation.
	/// </summary>
	public class explanation : Zaldaren.Design.UI.Decision.DecisionBase
	{
		private System.ComponentModel.Container components = null;
		private ConstantFontTextBox richTextBoxBodyText;
		/// <summary>
		/// Slide the body text was last loaded from; LostFocus saves into this slide, not into
		/// whatever Project.CurrentSlide is at that moment.
		/// </summary>
		private ExplanationQuestion bodyTextSlide;

		public explanation()
		{
			InitializeComponent();
			DecisionTypeTitle = "Explanation";
			gridList.Hide();

			richTextBoxBodyText = new ConstantFontTextBox();

			// Copies the question box's font and colour so the body text is edited in the same
			// style as the title.
			richTextBoxBodyText.DisplayFont  = richTextBoxQuestion.DisplayFont;
			richTextBoxBodyText.DisplayForeColor = richTextBoxQuestion.DisplayForeColor;
			richTextBoxBodyText.Dock = System.Windows.Forms.DockStyle.Fill;
			richTextBoxBodyText.GotFocus += new EventHandler(richTextBoxBodyText_GotFocus);
			richTextBoxBodyText.LostFocus += new EventHandler(richTextBoxBodyText_LostFocus);
			richTextBoxBodyText.TextChanged += new EventHandler(richTextBoxBodyText_TextChanged);
			
			richTextBoxBodyText.Multiline = true;
			richTextBoxBodyText.SpellChecker = ZaldarenApplication.SpellChecker;

			// custom contextmenu support for hyperlinks in rtf
			richTextBoxBodyText.OnAddHyperLink += new EventHandler(richTextBoxBodyText_OnAddHyperLink);
			richTextBoxBodyText.OnCopyHyperLink += new EventHandler(richTextBoxBodyText_OnCopyHyperLink);
			richTextBoxBodyText.OnEditHyperLink += new EventHandler(richTextBoxBodyText_OnEditHyperLink);
			richTextBoxBodyText.OnOpenHyperLink += new EventHandler(richTextBoxBodyText_OnOpenHyperLink);
			richTextBoxBodyText.OnRemoveHyperLink += new EventHandler(richTextBoxBodyText_OnRemoveHyperLink);

			panelFill.Controls.Add(richTextBoxBodyText);
			// Moving it to the front of panelFill's z-order makes it dock last, so DockStyle.Fill
			// takes only the space its docked siblings leave.
			richTextBoxBodyText.BringToFront();

			labelEnterChoices.Text = "ENTER THE TE&XT:";
			labelQuestion.Text = "&ENTER THE TITLE:";
		}

		private void richTextBoxBodyText_OnRemoveHyperLink(object sender, EventArgs e)
		{
			Zaldaren.Design.UI.Decision.DecisionBase.RemoveHyperlink(sender, (Zaldaren.Windows.Forms.Spelling.RichTextBoxEx) richTextBoxBodyText);
		}

		private void richTextBoxBodyText_OnOpenHyperLink(object sender, EventArgs e)
		{
			Zaldaren.Design.UI.Decision.DecisionBase.OpenHyperlink(sender);
		}

		private void richTextBoxBodyText_OnEditHyperLink(object sender, EventArgs e)
		{
			Zaldaren.Design.UI.Decision.DecisionBase.EditHyperlink();
		}

		private void richTextBoxBodyText_OnCopyHyperLink(object sender, EventArgs e)
		{
			Zaldaren.Design.UI.Decision.DecisionBase.CopyHyperlink(sender);
		}

		private void richTextBoxBodyText_OnAddHyperLink(object sender, EventArgs e)
		{
			Zaldaren.Design.UI.Decision.DecisionBase.AddHyperlink();
		}

		public override void UpdateDecision(HistoryEventArgs e)
		{
			base.UpdateDecision (e);

			ExplanationQuestion eq = Zaldaren.Design.Project.CurrentSlide as ExplanationQuestion;
			if (eq != null)
			{
				string rtf = eq.BodyText;

				// Text that already begins with an RTF header is loaded unchanged; anything else
				// is treated as plain template text and converted to RTF using the slide
				// decision's default font and colour.
				if (rtf.StartsWith("{\\rtf")) //not template rtf -> set it
				{
					richTextBoxBodyText.Rtf = rtf;
					bodyTextSlide = eq;
				}
				else
				{
					Zaldaren.Design.Shapes.DecisionBase baseDecision = eq.Decision as Zaldaren.Design.Shapes.DecisionBase;
					// When the slide's decision is not a design DecisionBase, the text cannot be
					// styled, so the box and bodyTextSlide keep their previous values.
					if (baseDecision != null)
					{
						richTextBoxBodyText.Rtf = Answer.GetRTF(rtf, baseDecision.DefaultFont, baseDecision.DefaultForeColor.Color, true, false);
						bodyTextSlide = eq;

					}
				}

				// Both undo histories are cleared after loading, and the UndoRedo helper is reset
				// with the loaded RTF, so undo cannot step back into another slide's text.
				richTextBoxBodyText.ClearUndo();
				richTextBoxBodyText.UndoRedo.DoClear(richTextBoxBodyText.Rtf);
			}
		}

		public override Zaldaren.Design.HyperlinkTable SelectedHyperlinkTableFromRichTextBox(Zaldaren.Windows.Forms.Spelling.RichTextBoxEx textBox)
		{
			// Only the body box maps to the hyperlinks of the Explanation decision's BodyTextBox;
			// any other box, or a missing decision or body box, falls back to the base lookup.
			if (textBox == richTextBoxBodyText)
			{
				Explanation eq = Decision as Explanation;
				if (eq != null)
				{
					TextBox tb = eq.BodyTextBox;
					if (tb != null)
					{
						return tb.Hyperlinks;
					}
				}
			}
			
			return base.SelectedHyperlinkTableFromRichTextBox (textBox);
		}

		protected override void InitGridList()
		{
			base.InitGridList ();
			IsSurvey = true;
		}

		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

				if (richTextBoxBodyText != null)
					richTextBoxBodyText.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new Container();

		}

		private void richTextBoxBodyText_GotFocus(object sender, EventArgs e)
		{
			Zaldaren.Design.UI.Ribbon.FormatterContext.RtfEditor = richTextBoxBodyText;
		}

		private void richTextBoxBodyText_LostFocus(object sender, EventArgs e)
		{
			// The shared editor is cleared only if it still points at this box, so an editor that
			// has already taken focus is left set.
			if (Zaldaren.Design.UI.Ribbon.FormatterContext.RtfEditor == richTextBoxBodyText)
			{
				Zaldaren.Design.UI.Ribbon.FormatterContext.RtfEditor = null;
			}

			ExplanationQuestion explQ = bodyTextSlide;
			// Body text is saved to the slide it was loaded from only on focus loss, not per
			// keystroke. TextChanged does nothing.
			if (explQ != null)
				explQ.BodyText = richTextBoxBodyText.Rtf;
		}

		private void richTextBoxBodyText_TextChanged(object sender, EventArgs e)
		{
		}
	}
}
