/*
 * The "How Many" survey form: it reuses the numeric editor and sets IsSurvey before the base grid
 * setup runs.
 */
namespace Zaldaren.Quizmaker.Forms {
	using System.ComponentModel;
	using System.Windows.Forms;
	using Zaldaren;
	using Zaldaren.Quizmaker.Project;
	using Zaldaren.Design;
	using Zaldaren.Design.Shapes.Decisions;
	using Zaldaren.Resources;
	using Zaldaren.Windows.Forms;
	using Zaldaren.Windows.Forms.Spelling;

	public class howMany : numeric {
		private System.ComponentModel.Container components = null;

		public howMany() {
			InitializeComponent();
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// IsSurvey is assigned before base.InitGridList, so the base setup already sees the survey
		/// flag.
		/// </summary>
		protected override void InitGridList() {
			this.IsSurvey = true;
			base.InitGridList ();
		}

		#region Component Designer generated code
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
