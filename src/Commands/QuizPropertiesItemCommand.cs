/*
 * A properties command that passes execution to the command registered as RibbonQuizProperties and
 * ignores any values passed in.
 */
using Zaldaren.Design.Commands;

namespace Zaldaren.Quizmaker.Commands
{
    public class QuizPropertiesItemCommand : PropertiesCommand
    {
        internal QuizPropertiesItemCommand()
            : base()
        {
            TrackChanges = false;
        }

        protected override void OnExecute(params object[] values)
        {
            Design.Commands.Command.GetCommand("RibbonQuizProperties").Execute();
        }

    }
}
