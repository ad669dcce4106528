/*
 * Asks whether to save the question being edited, closes the edit form with or without saving,
 * then runs the shared new-survey-question command. Cancel leaves the form open and creates
 * nothing. The prompt can be turned off through its don't-show-again setting.
 */
using Zaldaren.Design.Commands;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Quizmaker.Shared;

namespace Zaldaren.Quizmaker.Commands
{
    using Resources = Zaldaren.Quizmaker.Shared.Resources;
    public class NewSurveyQuestionItemCommand : BaseCommand
    {
        public NewSurveyQuestionItemCommand()
        {
            Text = "New &Survey Question...";
        }

        /// <summary>
        /// Empty override: the base update logic is not run on update.
        /// </summary>
        protected override void OnUpdate()
        {
        }

        protected override void OnExecute(params object[] values)
        {
            string msg = Resources.GetString(Resources.SharedStrings.SaveChangesQuestion);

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

            // Runs once the edit form has finished closing, before the next command opens a new
            // question.
            Quizmaker.MainForm.BeginInvoke(new System.Windows.Forms.MethodInvoker(delegate
            {
                // The cast throws if the command registered under this name is of another type.
                NewSurveyQuestionCommand c = (NewSurveyQuestionCommand)Design.Commands.Command.GetCommand("NewSurveyQuestion");
                c.Execute();
            }));
        }

    }
}
