/*
 * Status commands for the ribbon. SlideNumberCommand rebuilds its text and tooltip on each slide
 * event, taking the first case that applies: slide master, question position, group position,
 * total groups, or empty. The three shortcut commands have empty execute and update bodies and
 * start hidden.
 */
using System;
using Zaldaren.Design.Commands;

namespace Zaldaren.Quizmaker.Commands
{
    public class SlideNumberCommand : BaseCommand
    {
        internal SlideNumberCommand()
            : base()
        {
            this.Text = string.Empty;
            this.Tooltip = string.Empty;
            this.Shortcut = System.Windows.Forms.Shortcut.None;
            this.Events = ProjectEvent.Slides;
            this.Visible = false;//Show in designer
        }

        protected override void OnExecute(params object[] values)
        {
           
        }

        protected override void OnUpdate()
        {
            this.Enabled = true;
            // Visible while a project is open in any view except preview, and always enabled.
            this.Visible = (Zaldaren.Design.Commands.BaseCommand.HasProject && Zaldaren.Design.Commands.BaseCommand.View != Design.Views.Preview);

            if (Design.Project.CurrentSlide != null)
            {
                // A layout slide is treated as the slide master.
                if (Design.Project.CurrentSlide is Design.BaseLayout)
                {
                    this.Text = "Slide Master";
                    this.Tooltip = "Currently in Slide Master View.";
                }
                else
                {
                    int questionNum = 0;
                    int questionCount = 0;

                    // For a normal slide with no current question, the text and tooltip are left
                    // unchanged.
                    if (Quizmaker.CurrentQuestion != null)
                    {
                        // IndexInProject starts at zero, so the first question shows "Question 1
                        // of N".
                        questionNum = Quizmaker.CurrentQuestion.IndexInProject + 1;
                        questionCount = Quizmaker.Quiz.Quizproject.QuestionCount;

                        this.Text = string.Format("Question {0} of {1}", questionNum, questionCount);
                        this.Tooltip = "Question Number";
                    }
                }
            }
            else if (Design.Project.CurrentScene != null)
            {
                // The index has 1 added and the count has 1 taken away. With Scenes.Count of 4 and
                // Index 0 this shows "Group 1 of 3".
                this.Text = string.Format("Group {0} of {1}", Design.Project.CurrentScene.Index + 1, Design.Project.CurrentScene.Scenes.Count - 1);
                this.Tooltip = "Group Number";
            }
            else if (HasProject)
            {
                // One scene is left out of the count: 3 scenes give "2 Groups", 2 give "1 Group"
                // and 1 gives "0 Groups".
                int count = Design.ProjectFile.Current.Project.Scenes.Count - 1;

                if (count == 1)
                {
                    this.Text = "1 Group";
                }
                else
                {
                    this.Text = string.Format("{0} Groups", count);
                }

                this.Tooltip = "Number of Groups";
            }
            else
            {
                // With no project open, the text and tooltip are cleared.
                this.Text = string.Empty;
                this.Tooltip = string.Empty;
            }
        }

        protected override void OnUndo()
        {

        }
    }

    public class RibbonSlideShortcutCommand : BaseCommand
    {
        internal RibbonSlideShortcutCommand()
            : base()
        {
            this.Visible = false;//Show in designer
        }

        protected override void OnExecute(params object[] values)
        {
            
        }

        protected override void OnUpdate()
        {
        }
    }

    public class RibbonPreviewShortcutCommand : BaseCommand
    {
        internal RibbonPreviewShortcutCommand()
            : base()
        {
            this.Visible = false;//Show in designer
        }

        protected override void OnExecute(params object[] values)
        {

        }

        protected override void OnUpdate()
        {
        }
    }

    public class RibbonProjectShortcutCommand : BaseCommand
    {
        internal RibbonProjectShortcutCommand()
            : base()
        {
            this.Visible = false;//Show in designer
        }

        protected override void OnExecute(params object[] values)
        {

        }

        protected override void OnUpdate()
        {
        }
    }
}
