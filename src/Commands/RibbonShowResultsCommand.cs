/*
 * Ribbon command whose label names either quiz or survey results; executing it and changing its
 * check do nothing.
 */
using System;
using Zaldaren.Design.Commands;
using Zaldaren.Quizmaker.Forms.Controls;

namespace Zaldaren.Quizmaker.Commands
{
    public class RibbonShowResultsCommand : BaseCommand
    {
        public RibbonShowResultsCommand()
            : base()
        {
            this.Text = "Show Quiz Results";
            this.Events = Zaldaren.Design.Commands.ProjectEvent.Projects;
            this.QuickAccessKey = "DI";
        }

        protected override void OnUpdate()
        {         

            // With no quiz loaded nothing changes, so the previous Visible and Text values remain.
            // Otherwise the command is shown and its label follows IsSurvey; a survey shows "Show
            // Survey Results".
            if (Quizmaker.Quiz != null)
            {
                this.Visible = true;

                if (Quizmaker.Quiz.Quizproject.Properties.IsSurvey)
                {
                    this.Text = "Show Survey Results";
                }
                else
                {
                    this.Text = "Show Quiz Results";
                }
            }
        }

        protected override void OnExecute(params object[] values)
        {

        }

        protected override void OnCheckChanged(EventArgs e)
        {
        }
    }
}
