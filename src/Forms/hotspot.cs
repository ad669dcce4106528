/*
 * Editor panel for hotspot questions. It hides the answer grid and its labels and fills the
 * scrolling middle panel with a HotspotControl. Its public methods pass shape-creation and
 * UI-refresh requests straight to that control. UpdateDecision refreshes the control only when a
 * decision is set, and while the control holds focus, key presses are offered to it first.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Zaldaren;
using Zaldaren.Design;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Shapes.Decisions;
using Zaldaren.Design.UI.Decision;
using Zaldaren.Resources;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Quizmaker.Forms
{
	/// <summary>
	/// Summary description for hotspot.
	/// </summary>
	public class hotspot : Zaldaren.Design.UI.Decision.DecisionBase
	{
		private System.ComponentModel.Container components = null;

		private HotspotControl hotspotControl;

		public hotspot()
		{
			InitializeComponent();
			DecisionTypeTitle = "Hotspot";
			labelEnterChoices.Hide();
			gridList.Hide();
			panelChoicesLabel.Hide();

			//add hotspotControl
			this.hotspotControl	= new HotspotControl();
			this.hotspotControl.Dock = DockStyle.Fill;

			panelFill.AutoScroll = true;
			panelFill.Controls.Add(this.hotspotControl);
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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		public void UpdateHotspotUI()
		{
			hotspotControl.UpdateUI();
		}

		public void BeginCreateOval()
		{
			hotspotControl.BeginCreateOval();
		}

		public void BeginCreateRectangle()
		{
			hotspotControl.BeginCreateRectangle();
		}

		public void BeginCreatePolygon()
		{
			hotspotControl.BeginCreatePolygon();
		}

		public override void UpdateDecision(HistoryEventArgs e)
		{
			base.UpdateDecision (e);

			if (Decision == null)
				return;

			hotspotControl.UpdateUI();
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (hotspotControl.ContainsFocus)
			{
				// A true result marks the key as handled here; otherwise, or when focus is
				// elsewhere, normal command-key processing runs.
				if (hotspotControl.PerformKeyPressed(keyData))
				{
					return true;
				}
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}
	}
}
