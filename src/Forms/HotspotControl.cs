/*
 * Edits the hotspot decision of the current slide: the user picks an image, then adds or removes a
 * single hotspot shape (oval, rectangle or polygon) over it. The constructor builds a drop-down
 * menu from commands looked up by name. The add/remove button either opens that menu or deletes
 * the first choice. Each UpdateUI call reads the current slide's Hotspot decision again, refreshes
 * the image, re-centres it in its scrolling panel and sets the button's text, arrow and enabled
 * state. PerformKeyPressed lets the arrow keys nudge the selected shape inside the picture, and
 * Delete removes it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Zaldaren.Quizmaker;
using Zaldaren.Design;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Commands;
using Zaldaren.Design.Shapes.Decisions;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Quizmaker.Forms
{
	public class HotspotControl : BaseUserControl
	{
		private System.ComponentModel.Container components = null;
		private CommandContextMenu menu;
		private Zaldaren.Windows.Forms.PanelEx panelMain;
		private Zaldaren.Windows.Forms.PanelEx panelBottom;
		private Zaldaren.Windows.Forms.GroupBoxEx groupBoxMain;
		private Zaldaren.Windows.Forms.PanelEx panelPicture;
		private Zaldaren.Windows.Forms.ZaldarenButton buttonAddChange;
		private HotspotDropDown buttonAddOval;
		private Zaldaren.Quizmaker.Forms.HotspotPicture hotspotPicture;

		#region Constructor/Dispose
		public HotspotControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.hotspotPicture.HotspotControl = this;
			this.hotspotPicture.Move += new EventHandler(hotspotPicture_Move);

			
			Zaldaren.Windows.Forms.CommandMenuItem addOvalCommand = new Zaldaren.Windows.Forms.CommandMenuItem((ICommand)Command.GetCommand("HotspotAddOvalFormView"));
			Zaldaren.Windows.Forms.CommandMenuItem addRectCommand = new Zaldaren.Windows.Forms.CommandMenuItem((ICommand)Command.GetCommand("HotspotAddRectangleFormView"));
			Zaldaren.Windows.Forms.CommandMenuItem addPolyCommand = new Zaldaren.Windows.Forms.CommandMenuItem((ICommand)Command.GetCommand("HotspotAddPolygonFormView"));

			// This menu is shown under buttonAddOval only while the decision has no choices.
			this.menu = new CommandContextMenu();
			this.menu.MenuItems.Add((MenuItem)addOvalCommand);
			this.menu.MenuItems.Add((MenuItem)addRectCommand);
			this.menu.MenuItems.Add((MenuItem)addPolyCommand);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Designer Generated Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelMain = new Zaldaren.Windows.Forms.PanelEx();
			this.groupBoxMain = new Zaldaren.Windows.Forms.GroupBoxEx();
			this.panelPicture = new Zaldaren.Windows.Forms.PanelEx();
			this.hotspotPicture = new Zaldaren.Quizmaker.Forms.HotspotPicture();
			this.panelBottom = new Zaldaren.Windows.Forms.PanelEx();
			this.buttonAddOval = new HotspotDropDown();
			this.buttonAddChange = new Zaldaren.Windows.Forms.ZaldarenButton();
			this.panelMain.SuspendLayout();
			this.groupBoxMain.SuspendLayout();
			this.panelPicture.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelMain
			// 
			this.panelMain.Controls.Add(this.groupBoxMain);
			this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMain.DockPadding.Top = 8;
			this.panelMain.Location = new System.Drawing.Point(0, 0);
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new System.Drawing.Size(656, 224);
			this.panelMain.TabIndex = 0;
			// 
			// groupBoxMain
			// 
			this.groupBoxMain.Controls.Add(this.panelPicture);
			this.groupBoxMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxMain.Location = new System.Drawing.Point(0, 8);
			this.groupBoxMain.Name = "groupBoxMain";
			this.groupBoxMain.Size = new System.Drawing.Size(656, 216);
			this.groupBoxMain.TabIndex = 0;
			this.groupBoxMain.TabStop = false;
			// 
			// panelPicture
			// 
			this.panelPicture.AutoScroll = true;
			this.panelPicture.Controls.Add(this.hotspotPicture);
			this.panelPicture.Location = new System.Drawing.Point(16, 16);
			this.panelPicture.Name = "panelPicture";
			this.panelPicture.Size = new System.Drawing.Size(432, 176);
			this.panelPicture.TabIndex = 0;
			// 
			// hotspotPicture
			// 
			this.hotspotPicture.BackColor = System.Drawing.Color.DarkGray;
			this.hotspotPicture.Location = new System.Drawing.Point(128, 32);
			this.hotspotPicture.Name = "hotspotPicture";
			this.hotspotPicture.TabIndex = 0;
			// 
			// panelBottom
			// 
			this.panelBottom.Controls.Add(this.buttonAddOval);
			this.panelBottom.Controls.Add(this.buttonAddChange);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(0, 224);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(656, 40);
			this.panelBottom.TabIndex = 1;
			// 
			// buttonAddOval
			// 
			this.buttonAddOval.BackColor = System.Drawing.Color.White;
			this.buttonAddOval.DrawArrow = false;
			this.buttonAddOval.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonAddOval.Location = new System.Drawing.Point(128, 8);
			this.buttonAddOval.Name = "buttonAddOval";
			this.buttonAddOval.Size = new System.Drawing.Size(120, 23);
			this.buttonAddOval.TabIndex = 1;
			this.buttonAddOval.Text = "Add &Hotspot";
			this.buttonAddOval.Click += new System.EventHandler(this.buttonAddOval_Click);
			// 
			// buttonAddChange
			// 
			this.buttonAddChange.BackColor = System.Drawing.Color.White;
			this.buttonAddChange.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonAddChange.Location = new System.Drawing.Point(0, 8);
			this.buttonAddChange.Name = "buttonAddChange";
			this.buttonAddChange.Size = new System.Drawing.Size(120, 23);
			this.buttonAddChange.TabIndex = 0;
			this.buttonAddChange.Text = "&Choose Image...";
			this.buttonAddChange.Click += new System.EventHandler(this.buttonAddChange_Click);
			// 
			// HotspotControl
			// 
			this.Controls.Add(this.panelMain);
			this.Controls.Add(this.panelBottom);
			this.Name = "HotspotControl";
			this.Size = new System.Drawing.Size(656, 264);
			this.panelMain.ResumeLayout(false);
			this.groupBoxMain.ResumeLayout(false);
			this.panelPicture.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Public Methods
		public void BeginCreateOval()
		{
			this.hotspotPicture.BeginCreateOval();
		}

		public void BeginCreateRectangle()
		{
			this.hotspotPicture.BeginCreateRectangle();
		}

		public void BeginCreatePolygon()
		{
			this.hotspotPicture.BeginCreatePolygon();
		}

		/// <summary>
		/// Returns true only when an arrow key actually moved a shape; Delete calls PerformDelete
		/// but still returns false. Only the first selected choice is affected, and nothing happens
		/// without a Hotspot decision that has a picture.
		/// </summary>
		internal bool PerformKeyPressed(Keys keyData)
		{
			Shape selectedChoice = null;
			Hotspot decision = Zaldaren.Design.Project.CurrentSlide.Decision as Hotspot;
			bool handled = false;

			if (decision != null && decision.Picture != null)
			{
				foreach (Shape shape in decision.Choices)
				{
					if (shape.Selected)
					{
						selectedChoice = shape;
						break;
					}
				}

				if (selectedChoice != null)
				{
					// A move that would not stay strictly inside the picture is rejected, not
					// clamped: with Top 12 and Picture.Top 10, Up gives 7, which is not above 10,
					// so the shape stays put and false is returned.
					float delta = 5;

					if (keyData == Keys.Delete)
					{
						this.PerformDelete();
					}
					else if (keyData == Keys.Up)
					{
						if (selectedChoice.Top - delta > decision.Picture.Top)
						{
							selectedChoice.Top -= delta;
							this.hotspotPicture.Refresh();
							handled = true;
						}
					}
					else if (keyData == Keys.Down)
					{
						// Down and Right test the far edge but shift Top or Left, because the
						// shape keeps its size while it moves.
						if(selectedChoice.Bottom + delta < decision.Picture.Bottom)
						{
							selectedChoice.Top += delta;
							this.hotspotPicture.Refresh();
							handled = true;
						}
					}
					else if (keyData == Keys.Left)
					{
						if (selectedChoice.Left - delta > decision.Picture.Left)
						{
							selectedChoice.Left -= delta;
							this.hotspotPicture.Refresh();
							handled = true;
						}
					}
					else if (keyData == Keys.Right)
					{
						if (selectedChoice.Right + delta < decision.Picture.Right)
						{
							selectedChoice.Left += delta;
							this.hotspotPicture.Refresh();
							handled = true;
						}
					}

				}
			}

			return handled;
		}

		/// <summary>
		/// The order matters: the scale command's state is refreshed, then the image, then the
		/// layout uses the picture's new size, and last the button reflects whether a choice
		/// exists.
		/// </summary>
		public void UpdateUI()
		{
			Zaldaren.Windows.Forms.CommandBase scaleCommand = (CommandBase)Command.GetCommand("HotspotScaleImage");
			scaleCommand.Update();

			this.hotspotPicture.UpdateImage();
			// Re-centres the picture at its new size; not from the picture's SizeChanged, as Mono
			// puts a control moved inside its own SizeChanged back at its old place.
			this.LayoutPicture();

			if (HasChoices == true)
				this.buttonAddOval.Text = "Remove &Hotspot";
			else
				this.buttonAddOval.Text = "Add &Hotspot";
			// The arrow hints at the drop-down menu, so it is hidden once the button means Remove.
			this.buttonAddOval.DrawArrow = !HasChoices;

			// The button stays disabled until the decision has an image.
			buttonAddOval.Enabled = HasImage;
		}
		#endregion

		#region Private Properties
		/// <summary>
		/// Reports false when the current slide's decision is not a Hotspot.
		/// </summary>
		private static bool HasChoices
		{
			get
			{
				bool hasChoices = false;

				Hotspot decision = Zaldaren.Design.Project.CurrentSlide.Decision as Hotspot;
				if (decision != null)
				{
					hasChoices = decision.Choices.Count > 0;
				}

				return hasChoices;
			}
		}

		/// <summary>
		/// Also false when the current slide's decision is not a Hotspot.
		/// </summary>
		private static bool HasImage
		{
			get
			{
				bool hasImage = false;

				Hotspot decision = Zaldaren.Design.Project.CurrentSlide.Decision as Hotspot;
				if (decision != null)
				{
					hasImage = decision.Picture != null;
				}

				return hasImage;
			}
		}


		#endregion

		#region Overrides
		/// <summary>
		/// Insets the picture panel 8 px from the group box's left and top, and makes it 16 px
		/// narrower and 24 px shorter. The re-centring runs inside the suspended layout so it uses
		/// the panel's new size.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);

			this.groupBoxMain.SuspendLayout();
			this.panelPicture.Width = this.groupBoxMain.Width - 16;
			this.panelPicture.Height = this.groupBoxMain.Height - 24;
			this.panelPicture.Left = this.groupBoxMain.Left + 8;
			this.panelPicture.Top = this.groupBoxMain.Top + 8;

			this.LayoutPicture();
			this.groupBoxMain.ResumeLayout();
			this.CenterButtons();
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// With Width 656 and two 120 px buttons, total is 248 and start is 328 - 124 = 204, which
		/// puts the buttons at 204 and 332.
		/// </summary>
		private void CenterButtons()
		{
			this.SuspendLayout();
			int margin = 8;
			int total = this.buttonAddChange.Width + margin + this.buttonAddOval.Width;
			int start = this.Width / 2 - total / 2;
			this.buttonAddChange.Left = start;
			this.buttonAddOval.Left = start + this.buttonAddChange.Width + margin;
			this.ResumeLayout();
		}
		#endregion

		#region Control Events
		/// <summary>
		/// The UI is refreshed only if the current decision is still a Hotspot after the command
		/// has run.
		/// </summary>
		private void buttonAddChange_Click(object sender, EventArgs e)
		{
			Command.GetCommand("HotspotChangeImage").Execute();
			Hotspot decision = Zaldaren.Design.Project.CurrentSlide.Decision as Hotspot;
			if(decision != null)
			{
				this.UpdateUI();
			}

		}
		#endregion

		#region Picture Layout
		/// <summary>
		/// Centres the picture when it fits inside the panel. When it is larger, it is pinned at 0
		/// so the panel's AutoScroll can reach all of it. For example, a 200 px wide picture in a
		/// 432 px panel gets Left 116.
		/// </summary>
		private void LayoutPicture()
		{
			this.panelPicture.SuspendLayout();
			if (this.hotspotPicture.Height > this.panelPicture.Height)
				this.hotspotPicture.Top = 0;
			else 
				this.hotspotPicture.Top = (this.panelPicture.Height - this.hotspotPicture.Height) / 2;

			if (this.hotspotPicture.Width > this.panelPicture.Width)
				this.hotspotPicture.Left = 0;
			else
				this.hotspotPicture.Left = (this.panelPicture.Width - this.hotspotPicture.Width) / 2;
			this.panelPicture.ResumeLayout();
		}

		private void buttonAddOval_Click(object sender, EventArgs e)
		{
			Control control = sender as Control;

			if (HasChoices)
			{
				this.PerformDelete();
			}
			else
			{
				// Opens the menu just below the button's bottom-left corner.
				menu.Show(control, new Point(0, control.Height));
			}
		}

		/// <summary>
		/// Expects the current decision to be a Hotspot. It removes only Choices[0], then calls
		/// UpdateUI so the button switches back to Add.
		/// </summary>
		internal void PerformDelete()
		{
			Hotspot decision = Zaldaren.Design.Project.CurrentSlide.Decision as Hotspot;
			if (decision.Choices.Count > 0)
			{
				IChoice hotspot = decision.Choices[0];
				decision.Choices.Remove(hotspot);
			}

			this.UpdateUI();
		}


		#endregion

		private void checkBoxScale_CheckedChanged(object sender, System.EventArgs e)
		{
			this.UpdateUI();
		}

		private void hotspotPicture_Move(object sender, EventArgs e)
		{
		}
		
		
	}

	/// <summary>
	/// A button that can paint a small downward arrow near its right edge, used to mark it as a
	/// menu opener.
	/// </summary>
	internal class HotspotDropDown : ZaldarenButton
	{
		private bool drawarrow;
		public bool DrawArrow
		{
			get
			{
				return drawarrow;
			}
			set
			{
				// Repaints only when the value really changes.
				if (drawarrow != value)
				{
					drawarrow = value;
					this.Invalidate();
				}
			}
		}

		protected override void DoDraw(Graphics g)
		{
			base.DoDraw (g);

			if (this.DrawArrow)
			{
				SolidBrush brush = null;
				try
				{
					// The arrow is darker grey while the mouse is over the button or it is
					// pressed.
					if (this.IsMouseInControl | this.Down)
					{
						brush = new SolidBrush(Color.FromArgb(66, 66, 66));
					}
					else
					{
						brush = new SolidBrush(Color.FromArgb(124, 124, 124));
					}

					// Three rows 5, 3 and 1 px wide, each indented one more pixel, form a triangle
					// starting 10 px from the right edge. With height 23, yoffset is 9.
					int yoffset = this.ClientRectangle.Height / 2 - 2;
					g.FillRectangle(brush, this.ClientRectangle.Width - 10, yoffset, 5, 1);
					g.FillRectangle(brush, this.ClientRectangle.Width - 9, yoffset + 1, 3, 1);
					g.FillRectangle(brush, this.ClientRectangle.Width - 8, yoffset + 2, 1, 1);
				}
				finally
				{
					brush.Dispose();
				}
			}
		}
	}
}
