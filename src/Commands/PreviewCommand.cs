/*
 * Extends the shared preview command so that pending slide-view edits are committed first and, in
 * the question dialog, the decision is validated and the form is told the view is changing.
 */
using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Design.Commands.Ribbon;
using Zaldaren.Quizmaker.Project;

namespace Zaldaren.Quizmaker.Commands
{
    public class PreviewCommand : Zaldaren.Design.Commands.PreviewCommand
    {
        protected override void OnExecute(params object[] values)
        {
            if (SlideView != null)
                SlideView.Commit();

            if (Quizmaker.Quiz.InDialogMode)
            {
                // An invalid decision cancels the preview entirely.
                if (!Quizmaker.MainForm.EditQuestionForm.ValidateDecision())
                    return;

                Quizmaker.MainForm.EditQuestionForm.NotifyViewChanging();
            }

            base.OnExecute(values);

        }
    }
}
