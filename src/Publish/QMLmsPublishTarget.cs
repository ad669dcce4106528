/*
 * A publish-target control based on LmsTarget whose only addition is supplying qmPublishProperties
 * as its properties object. Its designer container is created in InitializeComponent and released
 * in Dispose.
 */
using System.Windows.Forms;
using Zaldaren.Design.Publish;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Quizmaker.Publish
{
	public class QMLmsPublishTarget : LmsTarget
	{
		private System.ComponentModel.IContainer components;

		public QMLmsPublishTarget()
		{
			this.InitializeComponent();
		}

		public QMLmsPublishTarget(IPublishTarget target)
			: base(target)
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// The container is created by InitializeComponent, so it is disposed here only on an
		/// explicit dispose, before the base class cleans up.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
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
