/*
 * Offers five link choices in a popup. Clicking one records the matching LinkStyle in Value,
 * clears IsCancelled, closes the popup and then raises LinkClicked. Each time the popup becomes
 * visible, IsCancelled is reset to true, so a popup that closes without a click reads as
 * cancelled. Callers can switch single choices off through the Enabled properties, and they read
 * Value and IsCancelled once the popup has closed.
 */
namespace Zaldaren.Quizmaker.Forms
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Zaldaren.Windows.Forms;

	/// <summary>
	/// Summary description for PopupLink.
	/// </summary>
	public class PopupLink : PopupBase
	{
		/// <summary>
		/// Enum used to specify the type of link
		/// </summary>
		public enum LinkStyle {above, below, topGroup, bottomGroup, none};

		private LinkLabelEx linkLabelQAbove;
		private LinkLabelEx linkLabelQBelow;
		private LinkLabelEx linkLabelTopGroup;
		private LinkLabelEx linkLabelBottomGroup;
		private LinkLabelEx linkLabelRemoveLink;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Handler chain behind LinkClicked. Its accessors are Synchronized, so adding and removing
		/// handlers locks on this instance.
		/// </summary>
		private EventHandler h;
		/// <summary>
		/// True from the moment the popup is shown until a link is clicked.
		/// </summary>
		private bool isCancelled;
		/// <summary>
		/// Last chosen link. It keeps its value between showings and starts as above, the enum's
		/// zero member, so read it only when IsCancelled is false.
		/// </summary>
		private LinkStyle val;

		/// <summary>
		/// Initializes a new instance of the <see cref="PopupLink"/> class.
		/// </summary>
		public PopupLink()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Adjust size
			Height = linkLabelRemoveLink.Bottom + 8;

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

		/// <summary>
		/// Initializes the component.
		/// </summary>
		private void InitializeComponent()
		{
            this.linkLabelQAbove = new Zaldaren.Windows.Forms.LinkLabelEx();
            this.linkLabelQBelow = new Zaldaren.Windows.Forms.LinkLabelEx();
            this.linkLabelTopGroup = new Zaldaren.Windows.Forms.LinkLabelEx();
            this.linkLabelBottomGroup = new Zaldaren.Windows.Forms.LinkLabelEx();
            this.linkLabelRemoveLink = new Zaldaren.Windows.Forms.LinkLabelEx();
            this.SuspendLayout();
            // 
            // linkLabelQAbove
            // 
            this.linkLabelQAbove.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.linkLabelQAbove.Command = null;
            this.linkLabelQAbove.Dock = System.Windows.Forms.DockStyle.Top;
            this.linkLabelQAbove.Image = null;
            this.linkLabelQAbove.LeftMargin = 23;
            this.linkLabelQAbove.Location = new System.Drawing.Point(8, 0);
            this.linkLabelQAbove.Name = "linkLabelQAbove";
            this.linkLabelQAbove.Size = new System.Drawing.Size(140, 24);
            this.linkLabelQAbove.TabIndex = 0;
            this.linkLabelQAbove.Text = "To Question &Above";
            this.linkLabelQAbove.Click += new System.EventHandler(this.linkLabelQAbove_Click);
            // 
            // linkLabelQBelow
            // 
            this.linkLabelQBelow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.linkLabelQBelow.Command = null;
            this.linkLabelQBelow.Dock = System.Windows.Forms.DockStyle.Top;
            this.linkLabelQBelow.Image = null;
            this.linkLabelQBelow.LeftMargin = 23;
            this.linkLabelQBelow.Location = new System.Drawing.Point(8, 24);
            this.linkLabelQBelow.Name = "linkLabelQBelow";
            this.linkLabelQBelow.Size = new System.Drawing.Size(140, 24);
            this.linkLabelQBelow.TabIndex = 1;
            this.linkLabelQBelow.Text = "To Question &Below";
            this.linkLabelQBelow.Click += new System.EventHandler(this.linkLabelQBelow_Click);
            // 
            // linkLabelTopGroup
            // 
            this.linkLabelTopGroup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.linkLabelTopGroup.Command = null;
            this.linkLabelTopGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.linkLabelTopGroup.Image = null;
            this.linkLabelTopGroup.LeftMargin = 23;
            this.linkLabelTopGroup.Location = new System.Drawing.Point(8, 48);
            this.linkLabelTopGroup.Name = "linkLabelTopGroup";
            this.linkLabelTopGroup.Size = new System.Drawing.Size(140, 24);
            this.linkLabelTopGroup.TabIndex = 2;
            this.linkLabelTopGroup.Text = "To &Top of Group";
            this.linkLabelTopGroup.Click += new System.EventHandler(this.linkLabelTopGroup_Click);
            // 
            // linkLabelBottomGroup
            // 
            this.linkLabelBottomGroup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.linkLabelBottomGroup.Command = null;
            this.linkLabelBottomGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.linkLabelBottomGroup.Image = null;
            this.linkLabelBottomGroup.LeftMargin = 23;
            this.linkLabelBottomGroup.Location = new System.Drawing.Point(8, 72);
            this.linkLabelBottomGroup.Name = "linkLabelBottomGroup";
            this.linkLabelBottomGroup.Size = new System.Drawing.Size(140, 24);
            this.linkLabelBottomGroup.TabIndex = 3;
            this.linkLabelBottomGroup.Text = "To B&ottom of Group";
            this.linkLabelBottomGroup.Click += new System.EventHandler(this.linkLabelBottomGroup_Click);
            // 
            // linkLabelRemoveLink
            // 
            this.linkLabelRemoveLink.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.linkLabelRemoveLink.Command = null;
            this.linkLabelRemoveLink.Dock = System.Windows.Forms.DockStyle.Top;
            this.linkLabelRemoveLink.Image = null;
            this.linkLabelRemoveLink.LeftMargin = 23;
            this.linkLabelRemoveLink.Location = new System.Drawing.Point(8, 96);
            this.linkLabelRemoveLink.Name = "linkLabelRemoveLink";
            this.linkLabelRemoveLink.Size = new System.Drawing.Size(140, 24);
            this.linkLabelRemoveLink.TabIndex = 4;
            this.linkLabelRemoveLink.Text = "&Remove Connection";
            this.linkLabelRemoveLink.Click += new System.EventHandler(this.linkLabelRemoveLink_Click);
            // 
            // PopupLink
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(148, 124);
            this.Controls.Add(this.linkLabelRemoveLink);
            this.Controls.Add(this.linkLabelBottomGroup);
            this.Controls.Add(this.linkLabelTopGroup);
            this.Controls.Add(this.linkLabelQBelow);
            this.Controls.Add(this.linkLabelQAbove);
            this.DockPadding.Left = 8;
            this.Name = "PopupLink";
            this.PopupBorderStyle = Zaldaren.Windows.Forms.PopupBorderStyle.SystemBorder;
            this.ShowTitle = false;
            this.Text = "PopupLink";
            this.ResumeLayout(false);

		}


		/// <summary>
		/// Occurs when the user clicks on a link 
		/// </summary>
		public event EventHandler LinkClicked
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add 
			{
				h += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove 
			{
				h -= value;
			}
		}

		/// <summary>
		/// Closes the menu.
		/// </summary>
		private void CloseMe()
		{
			// The choice is recorded and the popup closed before LinkClicked fires, so handlers
			// read the final Value and IsCancelled.
			isCancelled = false;
			ClosePopup();

			// With no handler attached, a click only records the choice and closes the popup.
			if (h != null)
			{
				h(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Indicates whether this popup was closed without choosing a link.
		/// </summary>
		public bool IsCancelled
		{
			get
			{
				return isCancelled;
			}
		}

		/// <summary>
		/// Gets the value.
		/// </summary>
		public LinkStyle Value
		{
			get
			{
				return val;
			}
		}

		/// <summary>
		/// Indicates whether "To Question Above" link is enabled
		/// </summary>
		public bool AboveEnabled
		{
			get
			{
				return linkLabelQAbove.Enabled;
			}
			set
			{
				// Only the label's Enabled flag changes. A disabled label takes no clicks, so its
				// LinkStyle cannot be chosen.
				linkLabelQAbove.Enabled = value;
			}
		}

		/// <summary>
		/// Indicates whether "To Question Below" link is enabled
		/// </summary>
		public bool BelowEnabled
		{
			get
			{
				return linkLabelQBelow.Enabled;
			}
			set
			{
				linkLabelQBelow.Enabled = value;
			}
		}

		/// <summary>
		/// Indicates whether "To Top of Group" link is enabled
		/// </summary>
		public bool TopGroupEnabled
		{
			get
			{
				return linkLabelTopGroup.Enabled;
			}
			set
			{
				linkLabelTopGroup.Enabled = value;
			}
		}

		/// <summary>
		/// Indicates whether "To Bottom of Group" link is enabled
		/// </summary>
		public bool BottomGroupEnabled
		{
			get
			{
				return linkLabelBottomGroup.Enabled;
			}
			set
			{
				linkLabelBottomGroup.Enabled = value;
			}
		}
		
		/// <summary>
		/// Indicates whether "Remove Connection" link is enabled
		/// </summary>
		public bool RemoveEnabled
		{
			get
			{
				return linkLabelRemoveLink.Enabled;
			}
			set
			{
				linkLabelRemoveLink.Enabled = value;
			}
		}

		/// <summary>
		/// Raises the VisibleChanged event.
		/// </summary>
		/// <param name="e">A EventArgs that contains the event data.</param>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);

			if (Visible)
			{
				// Every showing starts out cancelled. Only a link click clears this, so dismissing
				// the popup any other way leaves it true.
				isCancelled = true;
			}
		}

		private void linkLabelQAbove_Click(object sender, EventArgs e)
		{
			val = LinkStyle.above;
			CloseMe();
		}

		private void linkLabelQBelow_Click(object sender, EventArgs e)
		{
			val = LinkStyle.below;
			CloseMe();
		}

		private void linkLabelTopGroup_Click(object sender, EventArgs e)
		{
			val = LinkStyle.topGroup;
			CloseMe();
		}

		private void linkLabelBottomGroup_Click(object sender, EventArgs e)
		{
			val = LinkStyle.bottomGroup;
			CloseMe();
		}

		private void linkLabelRemoveLink_Click(object sender, EventArgs e)
		{
			// Remove Connection maps to LinkStyle.none. A none value therefore means the user
			// asked to drop the link, which is distinct from a cancel; IsCancelled reports a
			// cancel.
			val = LinkStyle.none;
			CloseMe();
		}
	}
}
