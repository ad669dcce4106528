using Zaldaren.Design.Commands;
using Zaldaren.Design.Commands.Ribbon;
using Zaldaren.Quizmaker.Commands;

namespace Zaldaren.Quizmaker.Commands
{
    public class RibbonPictureCommand : Zaldaren.Design.Commands.Ribbon.RibbonPictureCommand
    {
        protected override void OnExecute(params object[] values)
        {
            // While the question is edited (Form or Slide view) with the normal layout, the picture
            // goes to the question's media area. Otherwise the plain slide insert runs.
            if (BaseCommand.View != Zaldaren.Design.Views.Preview && Quizmaker.CurrentQuestion != null && Quizmaker.CurrentQuestion.LayoutMode == Zaldaren.Quizmaker.Project.QuestionLayoutMode.Normal)
			{
				Zaldaren.Design.Commands.Command.GetCommand("DecisionAddPicture").Execute();
				return;
			}

            base.OnExecute (values);
        }
    }
}
