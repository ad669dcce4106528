/*
 * Leaves preview and returns to editing the slide being previewed. The view is first restored to
 * the one saved before preview. Then preview stops, and either the dialog switches to that slide
 * once its decision validates or, outside the dialog, the slide becomes the current question and
 * the edit command opens it.
 */
using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Design.Commands.Ribbon;
using Zaldaren.Quizmaker.Project;

namespace Zaldaren.Quizmaker.Commands
{
    public class RibbonEditSlideCommand : Zaldaren.Design.Commands.Ribbon.RibbonEditSlideCommand
    {

        protected override void OnExecute(params object[] values)
        {
            View = PreviewCommand.LastView;

            Slide slide = PreviewView.CurrentSlide;
            if (slide != null)
            {
                PreviewView.Stop();

                if (Quizmaker.Quiz.InDialogMode)
                {
                    if (Quizmaker.MainForm.EditQuestionForm.ValidateDecision())
                    {
                        Quizmaker.ChangeSlidesWhileInDialog(slide);
                    }
                    else
                    {
                        // Validation failed, so the slide view is forced instead of the restored
                        // one.
                        View = Views.Slide;
                    }

                }
                else
                {
                    
                    // as Question yields null for a slide that is not a Question.
                    Quizmaker.CurrentQuestion = slide as Question;
                    Commands.Command.EditQuestion.Execute();
                }
            }

        }

    }
}
