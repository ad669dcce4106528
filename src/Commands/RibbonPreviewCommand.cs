/*
 * The quiz version of the ribbon preview command. In the question dialog it commits slide edits,
 * validates the decision and runs RibbonPreviewSlide, and StartingID makes preview begin at the
 * current slide. Outside the dialog it leaves both the preview and its starting point to the base
 * command.
 */
using System.Windows.Forms;
using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Design.Commands.Ribbon;
using Zaldaren.Design.Shapes.Decisions;
using Zaldaren.Quizmaker.Project;
using Divelements.SandRibbon;
using System;
using Command = Zaldaren.Design.Commands.Command;

namespace Zaldaren.Quizmaker.Commands
{
    public class RibbonPreviewCommand : Zaldaren.Design.Commands.Ribbon.RibbonPreviewCommand
    {
        public RibbonPreviewCommand()
            : base()
        {
            // Added so the command updates when the current slide changes, which StartingID
            // depends on.
            Events |= ProjectEvent.CurrentSlideChanged;
        }

        protected override void OnExecute(params Object[] values)
        {
            if (SlideView != null)
                SlideView.Commit();

            if (Quizmaker.Quiz.InDialogMode)
            {
                // An invalid decision stops here and nothing is previewed.
                if (!Quizmaker.MainForm.EditQuestionForm.ValidateDecision())
                    return;

                // The form is told of the view change only when it has an edit control and is
                // showing the slide view.
                if (Quizmaker.MainForm.EditQuestionForm.EditControl != null && 
                    Quizmaker.MainForm.EditQuestionForm.View == Views.Slide)
                    Quizmaker.MainForm.EditQuestionForm.NotifyViewChanging();

                Command.GetCommand("RibbonPreviewSlide").Execute();
            }
            else
            {
                base.OnExecute(values);
            }

        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
        }

        protected override Guid StartingID
        {
            get
            {
                // Falls back to the base starting point outside the dialog, or in the dialog when
                // there is no current slide.
                if (Quizmaker.Quiz.InDialogMode)
                {
                    Slide s = Design.Project.CurrentSlide;
                    if (s != null)
                        return s.Guid;
                }

                return base.StartingID;
            }
        }

    }
}
