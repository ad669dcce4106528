using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zaldaren.Quizmaker
{
	/// <summary>
	/// Summary description for baseForm.
	/// </summary>
	public class baseForm : Zaldaren.Windows.Forms.BaseForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Base window for the tool's forms; designer setup runs in the constructor.
		/// </summary>
		public baseForm()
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
			// The designer container is released only on explicit disposal before the base cleans
			// up.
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
			components = new System.ComponentModel.Container();
			this.Size = new System.Drawing.Size(300,300);
			this.Text = "baseForm";
		}
		#endregion
    }
}
