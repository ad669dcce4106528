/*
 * Label command shown as "Include:" beside the include-count combo. It has no action and is
 * enabled only when the current question group has Randomize set, the same rule the combo's
 * command uses, so the label and the control are enabled together.
 */
using Zaldaren.Design.Commands;

namespace Zaldaren.Quizmaker.Commands
{
    public class RibbonIncludeCountLabelCommand : BaseCommand
    {
        public RibbonIncludeCountLabelCommand()
            : base()
        {
            this.Text = "Include:";
            this.Enabled = false;
            this.Events = Zaldaren.Design.Commands.ProjectEvent.Projects | Zaldaren.Design.Commands.ProjectEvent.Scenes;
        }

        protected override void OnUpdate()
        {
            if (Quizmaker.CurrentQuestionGroup != null)
            {
                this.Enabled = Quizmaker.CurrentQuestionGroup.Randomize;
            }
            else
            {
                this.Enabled = false;
            }
        }

        protected override void OnExecute(params object[] values)
        {
            
        }
    }
}
