using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

using Zaldaren.Design.UI.Decision;
using Zaldaren.Design.UI.Ribbon.Popups;
using Zaldaren.Quizmaker.Commands;
using Zaldaren.Windows.Forms;
using Divelements.SandRibbon;

namespace Zaldaren.Quizmaker.Forms
{
	using Zaldaren.Design.UI.Ribbon;
	using Zaldaren.Design;
	using Zaldaren.Quizmaker.Forms.Options;
	using Zaldaren.Design.Commands.Ribbon.ApplicationMenu;

	/// <summary>
	/// Summary description for EditQuestionForm.
	/// </summary>
	public class EditQuestionForm : DecisionFormBase
	{
		private System.ComponentModel.Container components = null;
		private bool activated;
		Rectangle savebounds = Rectangle.Empty;
		FormWindowState savewindowstate = FormWindowState.Minimized;

		/// <summary>
		/// Initializes a new instance of the <see cref="EditQuestionForm"/> class.
		/// </summary>
		public EditQuestionForm()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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
			}
			base.Dispose( disposing );
		}

		#region designer
		private void InitializeComponent()
		{
			//
			// EditQuestionForm
			//
		}

		#endregion

		protected override void PopulateRibbonTabs(XmlNode node)
		{
			System.Xml.XmlDocument doc = new XmlDocument();
			// The node is copied into a new document so the caller's XML is never changed by the
			// insert below.
			doc.LoadXml(node.OuterXml);

			// Create an options tab using the same child nodes
			// as the properties tab
			XmlNode optionsNode = doc.CreateElement("Options");
			XmlAttribute nameAttrib = doc.CreateAttribute("command");
			nameAttrib.Value = "RibbonTabQMOptions";
			optionsNode.Attributes.Append(nameAttrib);
			// Commands in the copy get an "Options" suffix, so the same layout runs against
			// different command objects.
			optionsNode.InnerXml = GetOptionsTabXml().DocumentElement.InnerXml;

			// Insert the options tab before the design tab
			foreach (XmlNode scriptNode in doc.DocumentElement.ChildNodes)
				if (scriptNode.Name.ToLower() == "design" )
				{
					doc.DocumentElement.InsertBefore(optionsNode, scriptNode);
					// Stops the loop at once, since changing ChildNodes while enumerating it
					// further is not allowed.
					break;
				}

			node = doc.DocumentElement;
			base.PopulateRibbonTabs (node);
		}

		protected override void AddChunksAfterCloseChunk(RibbonTab tab, XmlNode node)
		{
			// The view chunk goes onto every tab, before any tab-specific chunks.
			DoPopulateRibbonChunks(tab, GetViewChunkXml().DocumentElement);

			// Now we need to control what the chunks look like in 
			// the Home and Insert tabs for a Sand Ribbon - add the chunks we need
			if (tab.Command is Zaldaren.Design.Commands.Ribbon.RibbonTabInsertCommand ) 
			{
				DoPopulateRibbonChunks (tab, GetChoicesChunkXml().DocumentElement);
			}
			else if (tab.Command is Zaldaren.Design.Commands.Ribbon.RibbonTabHomeCommand )
			{
				DoPopulateRibbonChunks (tab, GetClipboardChunkXml().DocumentElement);
			}

			// The base chunks follow the ones added here, which fixes their order on the ribbon.
			base.AddChunksAfterCloseChunk (tab, node);
		}

		protected override void AddChunksBeforePreviewChunk(RibbonTab tab, XmlNode node)
		{
			base.AddChunksBeforePreviewChunk (tab, node);
			
			// Add the blank slide option chunks to the Home and Options tabs
			if (tab.Text.ToLower().Trim() == "home")
			{
				DoPopulateRibbonChunks(tab, GetBlankSlideOptionsChunkXml().DocumentElement);
			}
			if (tab.Text.ToLower().Trim() == "options")
			{
				// A fresh document is loaded each time, so adding the suffix never alters XML
				// shared with the Home tab.
				XmlNode node1 = GetBlankSlideOptionsChunkXml().DocumentElement;
				AddOptionsToCommands(node1);
				DoPopulateRibbonChunks(tab, node1);
			}

			// The media chunk is added to every tab, after the blank slide options.
			DoPopulateRibbonChunks (tab, GetMediaChunkXml().DocumentElement);
		}

		/// <summary>
		/// Recursive: every "command" attribute in the subtree and the text of each "custom"
		/// element gain the suffix. Calling it twice would give "OptionsOptions".
		/// </summary>
		private void AddOptionsToCommands (XmlNode node)
		{
			// Add the Options suffix to any command in the options tab
			// (We don't need "Options" in any of the commands in the 
			// Mediatab etc. because commands for those tabs are defined 
			// by the master to work in the context of the active slide)
			if (node.Attributes != null)
			{
				XmlAttribute attrib = node.Attributes["command"];
				if (attrib != null)
				{
					attrib.Value += "Options";
				}
			}
			
			if (node.Name.ToLower() == "custom")
			{
				node.InnerText += "Options";
			}

			foreach (System.Xml.XmlNode child in node.ChildNodes)
			{
				AddOptionsToCommands(child);
			}
		}

		/// <summary>
		/// Gets the XML for the Options tab
		/// </summary>
		/// <returns></returns>
		private XmlDocument GetOptionsTabXml()
		{
			System.Xml.XmlDocument doc = GetPropertiesTabXml();
			// Add the "Options" suffix to all the child node commands
			foreach (System.Xml.XmlNode child in doc.DocumentElement.ChildNodes)
			{
				AddOptionsToCommands(child);
			}
			return doc;
		}

		/// <summary>
		/// Gets the XML for the view chunk
		/// </summary>
		/// <returns></returns>
		private static XmlDocument GetViewChunkXml()
		{
			// A missing resource gives null here; the chunk list is then empty rather than an
			// error.
			System.IO.Stream stream =  System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Zaldaren.Quizmaker.Resources.EditFormViewChunk.xml");

			string chunkXml = string.Empty;
			if (stream != null)
			{
				using (System.IO.StreamReader SR = new System.IO.StreamReader(stream))
				{
					chunkXml = SR.ReadToEnd();
				}
				stream.Close();
				stream = null;
			}

			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.LoadXml ("<chunks></chunks>");
			// Wrapping in a "chunks" root lets a resource hold several top-level chunk elements.
			doc.DocumentElement.InnerXml = chunkXml;

			return doc;
		}

		/// <summary>
		/// Populates the appMenuNode given XML data
		/// </summary>
		protected override void PopulateApplicationMenu(XmlNode node)
		{
			ApplicationMenu appMenu = this.ApplicationMenu;
			// The application menu's exit button reads "Close", and the display area and options
			// button are hidden.
			appMenu.ExitButtonText = "Close";
			
			appMenu.DisplayAreaVisible = false;
			appMenu.OptionsButtonVisible = false;

			// The groupname attributes set the menu's groupings; items with the same name are
			// grouped together.
			string appmenuBuilder  = "<appmenu><menuitem>AcceptChangesAndCloseItem</menuitem><menuitem>CancelChangesAndCloseItem</menuitem><menuitem groupname=\"new\">NewGradedQuestionItem</menuitem><menuitem groupname=\"new\">NewSurveyQuestionItem</menuitem><menuitem groupname=\"delete\">DeleteQuestionItem</menuitem><menuitem groupname=\"navigate\">EditNextQuestionItem</menuitem><menuitem groupname=\"navigate\">EditPreviousQuestionItem</menuitem><menuitem groupname=\"properties\">QuizPropertiesItem</menuitem></appmenu>";

			XmlDocument doc = new XmlDocument();
			doc.LoadXml (appmenuBuilder);

			base.PopulateApplicationMenu(doc.DocumentElement);
			// Removed after the base call, which would otherwise leave the special exit button
			// group in place.
			this.ApplicationMenu.RemoveSpecialItem(exitbuttongroup);
		}

		/// <summary>
		/// Gets the xml for the clipboard chunk
		/// </summary>
		/// <returns></returns>
		private static XmlDocument GetClipboardChunkXml()
		{
			string chunkXml = "<chunks><FormViewClipboard command='RibbonChunkFormViewClipboard'><layout direction='Vertical'><button>RibbonCut</button><button>RibbonCopy</button><button>RibbonFormViewPaste</button></layout></FormViewClipboard></chunks>";

			XmlDocument doc = new XmlDocument();
			doc.LoadXml(chunkXml);

			return doc;
		}

		/// <summary>
		/// Gets the XML for the choices chunk
		/// </summary>
		/// <returns></returns>
		private static XmlDocument GetChoicesChunkXml()
		{
			// Same loading pattern as the view chunk; a missing resource gives an empty chunk
			// list.
			System.IO.Stream stream =  System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Zaldaren.Quizmaker.Resources.DecisionFormChoicesChunk.xml");

			string chunkXml = string.Empty;
			if (stream != null)
			{
				using (System.IO.StreamReader SR = new System.IO.StreamReader(stream))
				{
					chunkXml = SR.ReadToEnd();
				}
				stream.Close();
				stream = null;
			}

			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.LoadXml ("<chunks></chunks>");
			doc.DocumentElement.InnerXml = chunkXml;

			return doc;
		}

		/// <summary>
		/// Gets the XML for the media chunk
		/// </summary>
		/// <returns></returns>
		private static XmlDocument GetMediaChunkXml()
		{
			// Same loading pattern as the view chunk; a missing resource gives an empty chunk
			// list.
			System.IO.Stream stream =  System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Zaldaren.Quizmaker.Resources.EditFormMediaChunk.xml");

			string chunkXml = string.Empty;
			if (stream != null)
			{
				using (System.IO.StreamReader SR = new System.IO.StreamReader(stream))
				{
					chunkXml = SR.ReadToEnd();
				}
				stream.Close();
				stream = null;
			}

			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.LoadXml ("<chunks></chunks>");
			doc.DocumentElement.InnerXml = chunkXml;

			return doc;
		}

		/// <summary>
		/// Gets the XML for the Blank Slide Options
		/// </summary>
		/// <returns></returns>
		private static XmlDocument GetBlankSlideOptionsChunkXml()
		{
			// Same loading pattern as the view chunk; a missing resource gives an empty chunk
			// list.
			System.IO.Stream stream =  System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Zaldaren.Quizmaker.Resources.EditFormBlankSlideOptions.xml");

			string chunkXml = string.Empty;
			if (stream != null)
			{
				using (System.IO.StreamReader SR = new System.IO.StreamReader(stream))
				{
					chunkXml = SR.ReadToEnd();
				}
				stream.Close();
				stream = null;
			}

			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.LoadXml ("<chunks></chunks>");
			doc.DocumentElement.InnerXml = chunkXml;

			return doc;
		}

		protected override Zaldaren.Design.SlideView CreateSlideViewInstance()
		{
			Zaldaren.Design.SlideView sv = base.CreateSlideViewInstance ();

			// The question editor offers neither a master timeline nor layout choices.
			sv.SupportsMasterTimeline = false;
			sv.ShowLayouts = false;

			return sv;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Memory.Flush();
			UpdateWindowText();
		}

		private void UpdateWindowText()
		{
			// With no current question the form is editing the master slide, hence the fixed
			// title.
			if (Quizmaker.CurrentQuestion != null)
			{
				this.WindowText = Quizmaker.CurrentQuestion.QuestionTypeDescription;
			}
			else
			{
				this.WindowText = "Slide Master";
			}
		}

		public override DecisionBase EditControl
		{
			get
			{
				return base.EditControl;
			}
			set
			{
				base.EditControl = value;
				// The title follows whichever control is now being edited.
				UpdateWindowText();
			}
		}

		protected override CommandBase MediaCommand
		{
			get
			{
				return Design.Commands.Command.GetCommand("DecisionMediaThumbnail");
			}
		}

		public void UpdateQuestion(HistoryEventArgs e)
		{
			// Pass the call on to the base class - with added
			// logic for how to interpret event args
			base.UpdateDecision(e);
		}

		public void UpdateQuestion()
		{
			// Pass the call on to the base class
			base.UpdateDecision ();
			UpdateWindowText();
		}

		private void RestoreWindowState()
		{
			// Set the form's initial size based on the last saved state.
			if (!savebounds.IsEmpty)
			{
				// A maximized window only has its state restored; the saved bounds are used for
				// normal windows.
				if (savewindowstate == FormWindowState.Maximized)
				{
					this.WindowState = savewindowstate;
				}
				else
				{
					this.Bounds = savebounds;
				}
			}
		
			// After this, SetState goes to the base class until the form closes again.
			activated = true;
		}

		protected override void SetState(XmlDocument xd)
		{
			// For the first state load of each showing, bounds are restored later through
			// BeginInvoke, once the pending messages are processed.
			if (activated == false)
			{
				RestoreWindowStateDelegate asyncDelegate = new RestoreWindowStateDelegate(RestoreWindowState);
				this.BeginInvoke(asyncDelegate);

				if (xd != null)
				{
					// restore the ribbon minimized state
					System.Xml.XmlNode node = Zaldaren.Xml.XmlHelper.GetChildNode(xd.DocumentElement, "ribbonminimized");
					// Throws if the "ribbonminimized" node is missing; any value other than "0"
					// minimizes the ribbon.
					string ribbonMinimized = node.InnerText;
					this.RibbonMinimized = ribbonMinimized == "0" ? false : true;
				}
				// The base SetState is skipped on this first pass.
				return;
			}

			base.SetState (xd);
		}

		/// <summary>
		/// Raises the Activated event.
		/// </summary>
		/// <param name="e">A EventArgs that contains the event data.</param>
		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated (e);

			// Make sure we have the current color set applied to the down-state
			// background so we can use the form as a source for dragging colors
			base.UpdateRegion();
		}

		/// <summary>
		/// Raises the Closing event.
		/// </summary>
		/// <param name="e">A CancelEventArgs that contains the event data.</param>
		protected override void OnClosing(CancelEventArgs e)
		{
			// Save the form's bounds.
			savebounds = this.Bounds;

			// Save the form's window state.
			savewindowstate = this.WindowState;

			base.OnClosing (e);

			// Only when no handler cancelled: the window is reset to normal and hidden instead of
			// being destroyed, and the next showing restores state again.
			if (e.Cancel == false)
			{
				// Restore the form to normal state before closing
				// so that it doesn't distort the bounds next time round
				// since we save
				this.WindowState = FormWindowState.Normal;
				// Makes the next SetState restore the saved bounds.
				activated = false;

				// Hide the form
				this.Hide();
			}
		}

		/// <summary>
		/// Sound is stopped before accepting or cancelling, and again on close, so a sound never
		/// outlives the editor.
		/// </summary>
		public override void DoOK(bool validate)
		{
			StopSound();
			base.DoOK(validate);
		}
		
		public override void DoCancel()
		{
			StopSound();
			base.DoCancel ();
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed (e);
			
			StopSound();
		}

		public override Zaldaren.Design.Views View
		{
			get
			{
				return base.View;
			}
			set
			{
				base.View = value;
				
				// In Preview the slide is left as the preview set it; other views reselect the
				// current question.
				if (this.SlideView != null && value != Zaldaren.Design.Views.Preview)
				{
					// For some reason, when changing the UI in the Quiz Preview
					// form, the slide view goes back to blank.  We need to explicitly code
					// it back to the properly selected question
					SlideView.Slide = Quizmaker.CurrentQuestion;
				}
			}
		}

		#region private delegates

		private delegate void RestoreWindowStateDelegate();

		#endregion

		#region Private Helper Methods

		private static void StopSound()
		{
			// call the static method
			Zaldaren.Quizmaker.Commands.DecisionPlaySoundCommand.StopSound();
		}

		#endregion

		#region Option handlers
		protected override void OnShowOptions(EventArgs e)
		{
			// With no open project file, the options are shown with a null project.
			Zaldaren.Design.Project project = null;
			if (Zaldaren.Design.ProjectFile.Current != null)
			{
				project = Zaldaren.Design.ProjectFile.Current.Project;
			}
			Zaldaren.Quizmaker.Forms.Options.AppOptions.Show(project);
		}
		#endregion
	}
}
