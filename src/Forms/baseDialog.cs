using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zaldaren.Windows.Forms;
using Zaldaren.Web;
using Zaldaren.Runtime.Remoting;

namespace Zaldaren.Quizmaker.Forms
{
	/// <summary>
	/// Summary description for baseDialog.
	/// </summary>
	public class baseDialog : Zaldaren.Windows.Forms.BaseDialogForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public baseDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed disposal releases the container; the base dispose always runs last.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bottomPanel
            // 
            this.bottomPanel.Location = new System.Drawing.Point(0, 320);
            this.bottomPanel.Size = new System.Drawing.Size(570, 43);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(690, 10);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(610, 10);
            // 
            // informationPanel
            // 
            this.informationPanel.Size = new System.Drawing.Size(570, 66);
            // 
            // learnMoreLabel
            // 
            this.learnMoreLabel.Size = new System.Drawing.Size(594, 32);
            // 
            // baseDialog
            // 
            this.ClientSize = new System.Drawing.Size(570, 363);
            this.Name = "baseDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "baseDialog";
            this.bottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
            
        /// <summary>
        /// Opens web help when a topic is set and marks the request handled so default help does
        /// not also show.
        /// </summary>
        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            //If help topic is set open browser to that helptoppic
            if (this.HelpTopic != string.Empty)
            {   
                Zaldaren.Web.Help.ShowWebHelp(this.HelpTopic);
                hevent.Handled = true;
            }
            else
            {
                // With no topic the standard help handling runs.
                base.OnHelpRequested(hevent);
            }
        }
     }
}
