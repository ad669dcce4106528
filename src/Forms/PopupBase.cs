namespace Zaldaren.Quizmaker.Forms
{
	/// <summary>
	/// Summary description for PopupBase.
	/// </summary>
	public class PopupBase : Zaldaren.Windows.Forms.Popup
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Popup base whose designer setup creates the component container released on disposal.
		/// </summary>
		public PopupBase()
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
			// Components are released only on explicit disposal; the base dispose always follows.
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
			this.components = new System.ComponentModel.Container();
			this.Size = new System.Drawing.Size(300,300);
			this.Text = "PopupBase";
		}
		#endregion
	}
}
