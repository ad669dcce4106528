/*
 * Edits the text labels of a Likert scale in a dialog with a one-column grid and a show-numbers
 * checkbox. Setting LikertScale copies the checkbox state and builds a translator group with one
 * row per scale Answer. Grid edits change only each row's own text copy, so the scale is untouched
 * until PersistScale runs. PersistScale takes in any pending edit and then, inside one history
 * transaction, does four things: it resizes the scale's item list to the number of non-empty rows,
 * copies row text by index, applies the checkbox and relays out the parent. When SpellingContext
 * and SpellingBlock are set before the dialog is shown, the first activation opens the row whose
 * Answer matches for editing, at the block's range.
 */
namespace Zaldaren.Quizmaker.Forms {
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using Zaldaren.Collections;
	using Zaldaren.Design;
	using Zaldaren.Design.Shapes;
	using Zaldaren.Design.Shapes.Controls;
	using Zaldaren.Resources;
	using Zaldaren.Windows.Forms;
	using Zaldaren.Windows.Forms.Spelling;

	public class LikertScaleLabels : baseDialog {
		private GridList gridList;
		private CheckBoxEx checkBoxShowNumbers;
		private System.ComponentModel.Container components = null;
		private LikertScale likertscale;
		/// <summary>
		/// Compared by reference with each row's Answer on first activation, to find the row to
		/// open for spelling.
		/// </summary>
		private object spellingcontext;
		/// <summary>
		/// Supplies the begin and length of the text range to select when the spelling row is
		/// opened.
		/// </summary>
		private IBlock spellingblock;
		/// <summary>
		/// Keeps the spelling jump to the first activation, so refocusing the dialog later doesn't
		/// reopen the editor.
		/// </summary>
		private bool activated;

		/// <summary>
		/// Adapts the list of row translators to the grid's group interface: no title, always
		/// expanded, never randomized, with rows kept in insertion order.
		/// </summary>
		private class LikertScaleTranslator : DisposableBase, IGridListGroup {
			private ArrayList items = new ArrayList();
			private Font defaultrtffont = new Font( "Zaldaren", 11 );

			/// <summary>
			/// ToArray builds a new array on each call, in insertion order, so index i is the row
			/// built from ScaleItems[i] in UpdateGrid.
			/// </summary>
			public IGridListItem[] GridListItems { get { return (IGridListItem[])this.items.ToArray(typeof(IGridListItem)); } }
			public string Title { get { return string.Empty; } set { ; } }
			public int IncludeCount { get { return -1; } set { ; } }
			public bool Expanded { get { return true; } set { ; } }
			public void RemoveItem(IGridListItem item) { this.items.Remove( item ); }
			
			/// <summary>
			/// The previous font is disposed before the new one is stored; passing the instance
			/// already held leaves it in place.
			/// </summary>
			public void SetDefaultRTFFont(Font font) {
				if (this.defaultrtffont != font) {
					if (this.defaultrtffont != null) {
						this.defaultrtffont.Dispose();
						this.defaultrtffont = null;
					}
					this.defaultrtffont = font;
				}
			}
			public Font DefaultRTFFont { get { return this.defaultrtffont; } }
			public Color DefaultRTFColor { get { return Color.Black; } }
			public Font AlternateRTFFont { get { return null; } }
			public Color AlternateRTFColor { get { return Color.Black; } }

			public IGridListItem AddItem(Answer a) {
				LikertScaleItemTranslator item = new LikertScaleItemTranslator(a);
				this.items.Add(item);
				return item;
			}

			/// <summary>
			/// The blank Answer is only wrapped here and is not added to any scale; PersistScale
			/// adds its own Answers and copies over just the row text.
			/// </summary>
			public IGridListItem AddItem() {
				Answer a = new Answer();
				return this.AddItem(a);
			}

			public bool Randomize { get { return false; } set { ; } }

			protected override void DisposeManagedResources() {
				if (this.defaultrtffont != null) {
					this.defaultrtffont.Dispose();
					this.defaultrtffont = null;
				}
			}
			protected override void DisposeUnmanagedResources() { ; }
		}

		/// <summary>
		/// One grid row over one Answer, holding its own copy of the text so that edits reach the
		/// Answer only through PersistScale.
		/// </summary>
		private class LikertScaleItemTranslator : DisposableBase, IGridListItem {
			private Answer answer;
			private string text = string.Empty;
			private GridListItemValue glivText = new GridListItemValue("decisionText");

			public LikertScaleItemTranslator(Answer answer) {
				this.answer = answer;
				this.Text = answer.Text;
			}

			public Answer Answer { get { return this.answer; } }
			public string Text { get { return this.text; } set { this.text = value; } }
			public GridListItemLinkType Link { get { return GridListItemLinkType.None; } set { ; } }
			public bool Visible { get { return true; } set { ; } }
			/// <summary>
			/// Loads the current text into the one glivText instance on every read and hands back
			/// that same instance, which OnItemEvent then matches by reference.
			/// </summary>
			public GridListItemValues Values { 
				get {
					this.glivText.Value = this.Text;
					return new GridListItemValues( new GridListItemValue[] {this.glivText} );
				} 
			}

			/// <summary>
			/// The ID is the current text, so it changes as the label is edited, and two rows with
			/// equal text share one ID.
			/// </summary>
			public string ID { get { return this.text; } }

			/// <summary>
			/// Any event on the label value copies its value back as a string; events on other
			/// values are ignored.
			/// </summary>
			public void OnItemEvent(GridListItemValue val, GridListItemEvent eventType, params object[] values) {
				if (val == this.glivText) {
					this.Text = (string)val.Value;
				}
			}

			protected override void DisposeManagedResources() {
				if (this.glivText != null) {
					this.glivText.Dispose();
					this.glivText = null;
				}
			}
			protected override void DisposeUnmanagedResources() { ; }
		}

		public LikertScaleLabels() {
			InitializeComponent();
			InitGridList();
            this.HelpIndex = 10;
			this.learnMoreLabel.Visible = true;
		}

		/// <summary>
		/// Overrides the designer's settings (no fixed row count, drag-drop on) with ten fixed rows
		/// and no reordering, since rows are matched to scale items by position; the column key
		/// matches glivText's name.
		/// </summary>
		private void InitGridList() {
			this.gridList.UseFixedRowCount = true;
			this.gridList.FixedRowCount = 10;
			this.gridList.AllowDragDrop = false;

			GridListColumn gridColumnLabel = new GridListColumn( "Scale Label", "decisionText", GridListItemDisplayType.EditConverted, 50, true );
			gridColumnLabel.DeleteItemOnNull = true;
			GridListColumn[] gridCols = new GridListColumn[] { gridColumnLabel };
			this.gridList.Columns = gridCols;
		}

		/// <summary>
		/// Example: 4 non-empty rows against 5 scale items gives a difference of 1, so the last
		/// item is removed; 7 rows against 5 items adds two blank Answers at the end, whose text
		/// PersistScale fills in afterwards.
		/// </summary>
		private void MatchItemCount() {
			int count = 0;
			foreach (IGridListItem item in this.gridList.Group.GridListItems) {
				if (item.Values[0].Value.ToString().Length > 0) count++;
			}
			int labelcount = this.likertscale.ScaleItems.Count;
			int itemcount = Math.Abs( count - labelcount );
			for (int i = 0; i < itemcount; i++) {
				if (count < labelcount) {
					this.likertscale.ScaleItems.RemoveAt( this.likertscale.ScaleItems.Count - 1 );
				} else {
					Answer a = new Answer();
					this.likertscale.ScaleItems.Add(a);
				}
			}
		}

		/// <summary>
		/// LikertScale must have been set first, since every step dereferences it.
		/// </summary>
		public void PersistScale() {
			// A label still being typed when OK was pressed is taken in first.
			this.gridList.CommitEdit();
			// Count changes, text, ShowNumbers and relayout form one undo step; the finally block
			// commits even if a step throws.
			this.likertscale.History.BeginTransaction("Edit Scale");
			try {
				this.MatchItemCount();
				for (int i = 0; i < this.likertscale.ScaleItems.Count; i++) {
					// Row i feeds item i, relying on the positional order that UpdateGrid built.
					this.likertscale.ScaleItems[i].Text = (this.gridList.Group.GridListItems[i] as LikertScaleItemTranslator).Text;
				}
				this.likertscale.ShowNumbers = this.checkBoxShowNumbers.Checked;
				this.likertscale.UpdateScale();
				this.likertscale.Parent.PerformLayout(this.likertscale.Parent.Location);
			} finally {
				this.likertscale.History.Commit();
			}
		}

		/// <summary>
		/// The setter dereferences the value at once, so null is not accepted; each set replaces
		/// the grid's group with a new translator.
		/// </summary>
		public LikertScale LikertScale {
			get { return this.likertscale; }
			set { 
				this.likertscale = value; 
				this.checkBoxShowNumbers.Checked = this.likertscale.ShowNumbers;
				this.UpdateGrid();
			}
		}

		[Browsable(false)]
		public object SpellingContext {
			get { return spellingcontext; }
			set { spellingcontext = value; }
		}
		[Browsable(false)]
		public IBlock SpellingBlock {
			get { return spellingblock; }
			set { spellingblock = value; }
		}

		private void UpdateGrid() {
			LikertScaleTranslator translator = new LikertScaleTranslator();
			translator.SetDefaultRTFFont( this.likertscale.DefaultTooltipFont );
			foreach (Answer answer in this.likertscale.ScaleItems) {
				LikertScaleItemTranslator item = (LikertScaleItemTranslator)translator.AddItem(answer);
			}
			this.gridList.Group = translator;
		}

		/// <summary>
		/// After the base handling, focus moves to the grid so that wheel input goes to it.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e) {
			base.OnMouseWheel (e);
			this.gridList.Focus();
		}

		protected override void Dispose( bool disposing ) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		protected override void OnLoad(EventArgs e) {
			base.OnLoad (e);
		}
		/// <summary>
		/// Finds the row whose Answer is the spelling context, selects it, reads the block's range
		/// and opens the label editor at that range.
		/// </summary>
		protected override void OnActivated(EventArgs e) {
			base.OnActivated (e);
			if (this.activated == false) {
				this.activated = true;
				if (this.SpellingContext != null && this.SpellingBlock != null) {
					foreach (LikertScaleItemTranslator gitem in gridList.Group.GridListItems) {
						if (gitem.Answer == this.SpellingContext) {
							this.ActiveControl = this.gridList;
							this.gridList.Focus();
							this.gridList.SelectedItem = gitem;
							int begin = 0;
							int length = 0;
							this.SpellingBlock.GetRange( ref begin, ref length);
							this.gridList.EditSelectedItem("decisionText", begin, length);
						}
					}
				}
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// ClientSize, layout and the grid defaults are set here; InitGridList later replaces the
		/// row count, drag-drop and column settings.
		/// </summary>
		private void InitializeComponent() {
			GridListAppearance appearance1 = new GridListAppearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LikertScaleLabels));
			this.checkBoxShowNumbers = new CheckBoxEx();
			this.gridList = new Zaldaren.Windows.Forms.GridList();
			this.bottomPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// bottomPanel
			// 
			this.bottomPanel.Location = new System.Drawing.Point(0, 336);
			this.bottomPanel.Size = new System.Drawing.Size(410, 43);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(325, 10);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(245, 10);
			// 
			// informationPanel
			// 
			this.informationPanel.Content = "Customize the likert scale labels.";
			this.informationPanel.Size = new System.Drawing.Size(410, 66);
			this.informationPanel.Title = "Likert scale labels";
			// 
			// learnMoreLabel
			// 
			this.learnMoreLabel.Size = new System.Drawing.Size(237, 32);
			this.learnMoreLabel.Visible = true;
			// 
			// checkBoxShowNumbers
			// 
			this.checkBoxShowNumbers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkBoxShowNumbers.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxShowNumbers.Location = new System.Drawing.Point(8, 312);
			this.checkBoxShowNumbers.Name = "checkBoxShowNumbers";
			this.checkBoxShowNumbers.Size = new System.Drawing.Size(256, 22);
			this.checkBoxShowNumbers.TabIndex = 2;
			this.checkBoxShowNumbers.Text = "&Show numbers on scale";
			this.checkBoxShowNumbers.UseVisualStyleBackColor = false;
			// 
			// gridList
			// 
			this.gridList.AllowDragDrop = true;
			this.gridList.AllowDrop = true;
			this.gridList.AllowMultiSelect = true;
			appearance1.EvenRowColor = System.Drawing.Color.FromArgb(247, 248, 250);
			appearance1.OddRowColor = System.Drawing.Color.White;
			this.gridList.Appearance = appearance1;
			this.gridList.BackColor = System.Drawing.Color.FromArgb(118, 128, 138);
			this.gridList.CausesValidation = false;
			this.gridList.Columns = null;
			this.gridList.DisplayCountMode = Zaldaren.Windows.Forms.GridListDisplayCount.Set;
			this.gridList.EditableGroupHeaders = true;
			this.gridList.FixedRowCount = 0;
			this.gridList.Group = null;
			this.gridList.InMouseUp = false;
			this.gridList.LastGroupLocked = false;
			this.gridList.Location = new System.Drawing.Point(8, 72);
			this.gridList.LockedLastGroupCheckText = "Display Quiz Results";
			this.gridList.Name = "gridList";
			this.gridList.NumberingStyle = Zaldaren.Windows.Forms.GridListNumberingStyle.None;
			this.gridList.OverrideUndoRedo = false;
			this.gridList.Padding = new System.Windows.Forms.Padding(2);
			this.gridList.Project = null;
			this.gridList.RowHeight = 23;
			this.gridList.SelectedGroup = null;
			this.gridList.SelectedItem = null;
			this.gridList.SelectedItems = ((Zaldaren.Windows.Forms.GridListItemCollection)(resources.GetObject("gridList.SelectedItems")));
			this.gridList.ShowGroupIncludeCombo = false;
			this.gridList.ShowGroupIncludeOption = false;
			this.gridList.ShowHeader = true;
			this.gridList.ShowItemLinks = true;
			this.gridList.ShowScrollbar = true;
			this.gridList.Size = new System.Drawing.Size(392, 232);
			this.gridList.SmallListMode = false;
			this.gridList.SpellChecker = null;
			this.gridList.SuspendUpdates = false;
			this.gridList.TabIndex = 3;
			this.gridList.UseFixedRowCount = false;
			// 
			// LikertScaleLabels
			// 
			this.ClientSize = new System.Drawing.Size(410, 379);
			this.Controls.Add(this.gridList);
			this.Controls.Add(this.checkBoxShowNumbers);
			this.Name = "LikertScaleLabels";
			this.Text = "Likert Scale";
			this.Controls.SetChildIndex(this.checkBoxShowNumbers, 0);
			this.Controls.SetChildIndex(this.gridList, 0);
			this.Controls.SetChildIndex(this.bottomPanel, 0);
			this.Controls.SetChildIndex(this.informationPanel, 0);
			this.bottomPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
