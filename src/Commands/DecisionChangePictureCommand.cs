using Zaldaren.Design;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Commands;
using Zaldaren.Design.Commands.Ribbon;

namespace Zaldaren.Quizmaker.Commands
{
    /// <summary>
    /// Picture change command for questions, which works only while the question is edited (not in preview).
    /// </summary>
    public class DecisionChangePictureCommand : ChangePictureCommand
    {
        protected override void OnUpdate()
        {
            base.OnUpdate();
            Enabled = Zaldaren.Design.Commands.BaseCommand.View != Views.Preview;
        }

        protected override void OnExecute(params object[] values)
        {
            // Grid edits are committed first so that they are not lost when the dialog opens.
            BaseMediaCommand.CommitGridList();
            base.OnExecute(values);
        }
    }
}
