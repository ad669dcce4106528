/*
 * Ribbon command that opens a popup for moving the selected question group; executing it does
 * nothing by itself. The popup is created on first access and disposed along with the command.
 * Updates follow scene, project and current-slide events. The command is enabled only when the
 * main form's question list reports that the selected group can move in at least one direction.
 */
using Zaldaren.Design.Commands;
using Zaldaren.Design.Commands.Ribbon;
using Zaldaren.Quizmaker.Forms.Controls.Ribbon;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Quizmaker.Commands
{
    public class RibbonMoveQuestionGroupCommand : BaseCommand, IRibbonPopupCommand, ICommand
    {
        private MoveQuestionGroupPopup popup;

        public RibbonMoveQuestionGroupCommand()
        {
            this.Text = "M&ove Group";
            this.Tooltip = "Move Group|Move the selected group.";
            this.Events = Zaldaren.Design.Commands.ProjectEvent.Scenes | Zaldaren.Design.Commands.ProjectEvent.Projects | Zaldaren.Design.Commands.ProjectEvent.CurrentSlideChanged;

            this.Image = Zaldaren.Quizmaker.Shared.Resources.GetSharedImage(Zaldaren.Quizmaker.Shared.Resources.SharedImages.Group);
            this.QuickAccessKey = "MG";
        }

        protected override void OnUpdate()
        {
            // Needs a quiz, the simple view and a current group. The question list must also allow
            // a move with either true or false. The && operators stop at the first false test, so
            // the list is queried only after the null and view checks pass.
            this.Enabled = (Quizmaker.Quiz != null && Quizmaker.View == Design.Views.Simple && Quizmaker.CurrentQuestionGroup != null && (Quizmaker.MainForm.QuestionList.CanMoveSelectedGroup(true) || Quizmaker.MainForm.QuestionList.CanMoveSelectedGroup(false)));
            this.Visible = true;
        }

        protected override void OnExecute(params object[] values)
        {

        }

        public Zaldaren.Design.UI.Ribbon.RibbonPopup Popup
        {
            get
            {
                // Built once, on first access; Dispose releases it and clears the field.
                if (popup == null)
                {
                    popup = new MoveQuestionGroupPopup();
                }

                return popup;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                if (popup != null)
                {
                    popup.Dispose();
                    popup = null;
                }
            }
        }
    }
}
