/*
 * Deletes the question being edited. After a warning the user can choose not to see again, it
 * flags the delete and closes the edit form inside one undo transaction, then refreshes the
 * question list.
 */
using Zaldaren.Design.Commands;
using Zaldaren.Design.Shapes.Decisions;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Quizmaker.Shared;

namespace Zaldaren.Quizmaker.Commands
{
    using Resources = Zaldaren.Quizmaker.Shared.Resources;
    public class DeleteQuestionItemCommand : DeleteQuestionCommand
    {
        protected override void OnExecute(params object[] values)
        {

            string msg = Resources.GetString(Resources.SharedStrings.AboutToDeleteQuestion);

            // Cancel, or an OK that is not confirmed, leaves everything untouched and opens no
            // transaction.
            if (!DontShowAgainMessageBox.ShowWarningOKCancel(msg, DontShowAgainSetting.DeleteQuestion))
                return;

            History.BeginTransaction("Delete Question");
            try
            {
                Quizmaker.RequestDelete = true;
                Quizmaker.MainForm.EditQuestionForm.DoOK(false);
            }
            finally
            {
                // Runs even if closing the form throws, so the transaction opened above is always
                // committed.
                History.Commit();
            }

            Quizmaker.MainForm.UpdateQuestionList();

        }

        protected override void OnUpdate()
        {
            Visible = (View != Design.Views.List);
        }

    }
}
