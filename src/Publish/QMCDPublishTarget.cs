using System.Windows.Forms;
using Zaldaren.Design.Publish;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Quizmaker.Publish
{
	/// <summary>
	/// Publish target that keeps the base target's behaviour but supplies Quizmaker publish
	/// properties. The Windows Forms designer needs the parameterless constructor.
	/// </summary>
	public class QMCDPublishTarget : CDTarget
	{
		private System.ComponentModel.IContainer components;

		public QMCDPublishTarget()
		{
			this.InitializeComponent();
		}

		public QMCDPublishTarget(IPublishTarget target) : base(target)
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// InitializeComponent always creates components, so disposing releases that container
		/// before the base class cleans up.
		/// </summary>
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
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		protected override PublishPropertiesBase CreatePropertiesInstance(IPublishTarget target)
		{
			return new qmPublishProperties(target);
		}
	}
}
