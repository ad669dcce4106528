using Zaldaren.Design.Commands;
using Zaldaren.Design.Commands.Ribbon;
using Zaldaren.Quizmaker.Commands;

namespace Zaldaren.Quizmaker.Commands
{
    public class RibbonPictureCommand : Zaldaren.Design.Commands.Ribbon.RibbonPictureCommand
    {
        protected override void OnExecute(params object[] values)
        {
            // In the design view with the normal layout, the picture goes to the question's media
            // area. Otherwise the plain slide insert runs.
            if (BaseCommand.View == Zaldaren.Design.Views.Design && Quizmaker.CurrentQuestion != null && Quizmaker.CurrentQuestion.LayoutMode == Zaldaren.Quizmaker.Project.QuestionLayoutMode.Normal)
			{
				Zaldaren.Design.Commands.Command.GetCommand("DecisionAddPicture").Execute();
				return;
			}

            base.OnExecute (values);
        }
    }
}
