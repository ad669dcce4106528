/*
 * Ribbon command that hosts the include-count combo box, the widget for choosing how many
 * questions of a randomized group are shown. The combo is created on first access and linked back
 * to this command. Each update refreshes the combo's items, then enables the command only when the
 * current group has Randomize set.
 */
using Zaldaren.Windows.Forms;
using Zaldaren.Design.Commands;
using Divelements.SandRibbon;

namespace Zaldaren.Quizmaker.Commands
{
    public class RibbonIncludeCountCommand : BaseCommand, Design.Commands.Ribbon.IRibbonWidgetCommand, ICommand
    {
        RibbonIncludeCountCombo combo;

        public RibbonIncludeCountCommand()
            : base()
        {
            this.Enabled = false;
            this.Events = Zaldaren.Design.Commands.ProjectEvent.Projects | Zaldaren.Design.Commands.ProjectEvent.Scenes;
            this.Tooltip = "Include|Choose how many randomized questions to include in the current group.";
            this.QuickAccessKey = "IN";

        }

        protected override void OnUpdate()
        {
            // The combo is refreshed even when the command will end up disabled; its Update
            // returns early when there is no current group.
            this.IncludeComboBox.Update();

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

        public WidgetBase Widget
        {
            get { return IncludeComboBox ; }
        }

        public RibbonIncludeCountCombo IncludeComboBox
        {
            get
            {
                // Created once on first access, so Widget and IncludeComboBox always return the
                // same instance.
                if (combo == null)
                {
                    combo = new RibbonIncludeCountCombo();
                    combo.Command = this;
                }

                return combo;
            }
        }
    }
}
