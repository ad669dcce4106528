using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Zaldaren.Quizmaker.Forms
{
	/// <summary>
	/// Summary description for QMLayoutPopup.
	/// </summary>
	public class QMLayoutPopup : Zaldaren.Design.UI.LayoutPopup
	{
		/// <summary>
		/// Designer container; it stays null unless InitializeComponent creates it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public QMLayoutPopup()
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


		/// <summary>
		/// Creates the container, so Dispose always has something to release here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Size = new System.Drawing.Size(300,300);
			this.Text = "QMLayoutPopup";
		}
	}
}
