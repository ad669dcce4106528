/*
 * Quizmaker's application options dialog. LoadOptions registers one General panel backed by the
 * Quizmaker GeneralOptions page. The static Show runs the base dialog with this subclass and then
 * refreshes the main form's question list.
 */
using System.Windows.Forms;
using Zaldaren.Resources;
using Zaldaren.Design;
using Zaldaren.Design.UI;
using Zaldaren.Design.UI.Options;
using Zaldaren.Windows.Forms;


namespace Zaldaren.Quizmaker.Forms.Options
{
	/// <summary>
	/// Show Quizmaker specific options
	/// </summary>
	public class AppOptions : Zaldaren.Design.UI.Options.AppOptions
	{
		public AppOptions(Zaldaren.Design.Project project)
			: base(project)
		{
		}

		protected override void LoadOptions()
		{
			// General panel
			AddOption(StockImages.AppIcon, "General", "General application options", typeof(Zaldaren.Quizmaker.Forms.Options.GeneralOptions));
		}

		public new static bool Show(Zaldaren.Design.Project project)
		{
			bool ok = Zaldaren.Design.UI.Options.AppOptions.Show(new Zaldaren.Quizmaker.Forms.Options.AppOptions(project));
			// The refresh runs whether or not the dialog was accepted, and is skipped when the
			// current main form is not a QMMainForm.
			QMMainForm main = MainFormBase.Current as  QMMainForm;
			if (main != null)
				main.UpdateQuestionList();
			return ok;
		}

	}
}
