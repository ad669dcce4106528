/*
 * Extends the library movie insert so that, while a question is edited, the new video is placed in
 * the question's media placeholder. This path needs a current question and either a true first
 * argument or the Normal layout; otherwise only the base insert runs. Inside a "Change Media"
 * transaction, with the main form suspended, it runs the base insert. Outside Preview it then
 * attaches, centres and selects the first video not already on the slide, and finally commits and
 * refreshes "DecisionMediaImage".
 */
using System;
using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Design.Commands.Ribbon;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Shapes.Controls;

using Zaldaren.Quizmaker.Commands;
using Zaldaren.Quizmaker.Project;

namespace Zaldaren.Quizmaker.Commands
{
	public class RibbonMovieCommand : Zaldaren.Design.Commands.Ribbon.RibbonMovieCommand
	{
		protected override void OnExecute(params object[] values)
		{
			bool findMovie = false;
			// Null, empty or non-bool arguments leave findMovie false: Execute(true) forces the
			// path, while Execute("x") does not.
			if (values != null && values.Length > 0 && values[0] is bool)
			{
				findMovie = (bool)values[0];
			}
			
			if (Quizmaker.CurrentQuestion != null && (findMovie || Quizmaker.CurrentQuestion.LayoutMode == Zaldaren.Quizmaker.Project.QuestionLayoutMode.Normal))
			{
                System.Collections.ArrayList existingMovies = new System.Collections.ArrayList();
                foreach (Shape shape in Zaldaren.Design.Project.CurrentSlide.Shapes)
                {
                    if (shape is Zaldaren.Design.Shapes.Controls.Video)
                    {
                        existingMovies.Add(shape);
                    }
                }

                Zaldaren.Design.Commands.BaseCommand.History.BeginTransaction("Change Media");

                BaseCommand.MainForm.Suspend();
                try
                {
                    base.OnExecute (values);

					if (Zaldaren.Design.Commands.BaseCommand.View != Views.Preview)
					{
						Video newVideo = null;
						foreach (Shape shape in Zaldaren.Design.Project.CurrentSlide.Shapes)
						{
							if (shape is Video && !existingMovies.Contains(shape))
							{
								newVideo = shape as Video;
								break;
							}
						}

						if (newVideo != null)
						{
							Placeholder placeholder = BaseMediaCommand.GetPlaceHolder();
							// With no placeholder, the new video is still selected but keeps its
							// inserted position.
							if (placeholder != null)
							{
								newVideo.Placeholder = placeholder.Placeholder;
								newVideo.Center(placeholder.Location);
								placeholder.Owner = null;
							}

							newVideo.Select();
						}
					}
               }
               finally
               {
                   BaseCommand.MainForm.Resume();
                   // Commits only when the history still reports an open transaction.
                   if (BaseCommand.History.InTransaction)
                       BaseCommand.History.Commit();
               }
               Command.GetCommand("DecisionMediaImage").Update();

				return;
			}

            base.OnExecute (values);
		}
	}
}
