using Zaldaren.Design.Commands;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Quizmaker.Shared;

namespace Zaldaren.Quizmaker.Commands
{
    using Resources = Zaldaren.Quizmaker.Shared.Resources;
    public class NewGradedQuestionItemCommand : NewQuestionCommand
    {
        protected override void OnExecute(params object[] values)
        {
            string msg = Resources.GetString(Resources.SharedStrings.SaveChangesQuestion);

            // Same save prompt as the survey variant: Cancel leaves the current question open and
            // creates nothing.
            System.Windows.Forms.DialogResult result = DontShowAgainMessageBox.ShowWarningYesNoCancel(
                msg, "Always save changes without prompt", DontShowAgainSetting.SaveChangesQuestion);

            if (result == System.Windows.Forms.DialogResult.Cancel)
                return;
            else if (result == System.Windows.Forms.DialogResult.Yes)
            {
                Quizmaker.MainForm.EditQuestionForm.DoOK(true);
            }
            else if (result == System.Windows.Forms.DialogResult.No)
            {
                Quizmaker.MainForm.EditQuestionForm.DoCancel();
            }

            // Called without arguments, so any values passed to this command are not forwarded to
            // the base; it runs once the edit form has finished closing.
            Quizmaker.MainForm.BeginInvoke(new System.Windows.Forms.MethodInvoker(delegate { base.OnExecute(); }));
        }

    }
}
