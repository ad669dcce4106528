/*
 * A publish-target control that reuses the inherited AOTarget layout and supplies
 * qmPublishProperties as its properties object. InitializeComponent only names the inherited
 * controls.
 */
using System.Windows.Forms;
using Zaldaren.Design.Publish;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Quizmaker.Publish
{
	public class QMAoPublishTarget : AOTarget
	{
		/// <summary>
		/// Never assigned in InitializeComponent, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public QMAoPublishTarget()
		{
			this.InitializeComponent();
		}

		public QMAoPublishTarget(IPublishTarget target) : base(target)
		{
			this.InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Web Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// textBoxUser
			// 
			this.textBoxUser.Name = "textBoxUser";
			// 
			// labelLocation
			// 
			this.labelLocation.Name = "labelLocation";
			// 
			// labelProperties
			// 
			this.labelProperties.Name = "labelProperties";
			// 
			// labelFolder
			// 
			this.labelFolder.Name = "labelFolder";
			// 
			// textBoxFolder
			// 
			this.textBoxFolder.Name = "textBoxFolder";
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Name = "buttonBrowse";
			// 
			// panelProperties
			// 
			this.panelProperties.Name = "panelProperties";
			// 
			// progressBar
			// 
			this.progressBar.Name = "progressBar";
			// 
			// labelProgress
			// 
			this.labelProgress.Name = "labelProgress";
			// 
			// QMAoPublishTarget
			// 
			this.Name = "QMAoPublishTarget";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Each call returns a new qmPublishProperties for the given target.
		/// </summary>
		protected override PublishPropertiesBase CreatePropertiesInstance(IPublishTarget target)
		{
			return new qmPublishProperties(target);
		}
	}
}
