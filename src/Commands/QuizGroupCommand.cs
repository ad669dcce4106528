/*
 * Defines the ribbon group commands for the quiz, question group, question, slide and question
 * properties, plus a slides view command. None of their OnExecute bodies does anything, so each
 * class only sets its label and, on update, decides whether it is enabled and visible. The quiz,
 * question group and question commands follow scene events and appear only in the simple view
 * while a quiz is loaded. The slide group follows project and slide events, shows only in the
 * normal view with a current slide, and takes that slide's display name as its label. The
 * properties group is always shown and enabled, while the slides view command is never shown.
 */
using Zaldaren.Design.Commands;

namespace Zaldaren.Quizmaker.Commands
{
    using Forms = System.Windows.Forms;
    public class QuizGroupCommand : BaseCommand
    {
        internal QuizGroupCommand()
            : base()
        {
            this.Text = "Quiz";
            this.Tooltip = string.Empty;
            this.Shortcut = Forms.Shortcut.None;
            this.Image = null;
            this.Events = ProjectEvent.Scenes;
        }

        protected override void OnExecute(params object[] values)
        {

        }

        protected override void OnUpdate()
        {
            // Enabled only while a quiz is open and visible only in the simple view, so in any
            // other view the group stays hidden even with a quiz loaded.
            this.Enabled = (Quizmaker.Quiz != null);
            this.Visible = (Quizmaker.View == Design.Views.Simple);
        }
    }

    public class QuestionGroupGroupCommand : BaseCommand
    {
        internal QuestionGroupGroupCommand()
            : base()
        {
            this.Text = "Question Group";
            this.Tooltip = string.Empty;
            this.Shortcut = Forms.Shortcut.None;
            this.Image = null;
            this.Events = ProjectEvent.Scenes;
        }

        protected override void OnExecute(params object[] values)
        {

        }

        protected override void OnUpdate()
        {
            this.Enabled = (Quizmaker.Quiz != null);
            this.Visible = (Quizmaker.View == Design.Views.Simple);
        }

        protected override void OnUndo()
        {

        }
    }

    public class QuestionGroupCommand : BaseCommand
    {
        internal QuestionGroupCommand()
            : base()
        {
            this.Text = "Question";
            this.Tooltip = string.Empty;
            this.Shortcut = Forms.Shortcut.None;
            this.Image = null;
            this.Events = ProjectEvent.Scenes;
        }

        protected override void OnExecute(params object[] values)
        {

        }

        protected override void OnUpdate()
        {
            this.Enabled = (Quizmaker.Quiz != null);
            this.Visible = (Quizmaker.View == Design.Views.Simple);
        }

        protected override void OnUndo()
        {

        }
    }

    public class SlideGroupCommand : BaseCommand
    {
        internal SlideGroupCommand()
            : base()
        {
            this.Text = "Question";
            this.Tooltip = string.Empty;
            this.Shortcut = Forms.Shortcut.None;
            this.Image = null;
            // Unlike the quiz groups, this one follows project and slide events, because its label
            // depends on the current slide.
            this.Events = ProjectEvent.Projects | ProjectEvent.Slides;
        }

        protected override void OnExecute(params object[] values)
        {

        }

        protected override void OnUpdate()
        {
            // HasProject and View come from BaseCommand, and all three conditions must hold. For
            // example, a project open in the preview view leaves the group disabled and hidden.
            this.Enabled = HasProject && View == Design.Views.Normal && Design.Project.CurrentSlide != null;
            this.Visible = this.Enabled;

            // The label is worked out again on every update. While a slide is current in the
            // normal view it takes the slide's display name; otherwise it falls back to "Slide",
            // replacing the text set in the constructor.
            if (View == Design.Views.Normal && Design.Project.CurrentSlide != null)
            {
                this.Text = Design.Project.CurrentSlide.DisplayName;
            }
            else
            {
                this.Text = "Slide";
            }
        }

        protected override void OnUndo()
        {

        }
    }

    public class QuestionPropertiesGroupCommand : BaseCommand
    {
        internal QuestionPropertiesGroupCommand()
            : base()
        {
            this.Text = "Question Properties";
            this.Tooltip = string.Empty;
            this.Shortcut = Forms.Shortcut.None;
            this.Image = null;
        }

        protected override void OnExecute(params object[] values)
        {

        }

        protected override void OnUpdate()
        {
            // No Events flags are set, and the group is shown and enabled whatever the quiz state.
            this.Enabled = true;
            this.Visible = true;
        }
    }

    public class ViewSlidesCommand : BaseCommand
    {
        internal ViewSlidesCommand()
            : base()
        {
            this.Text = "Quiz";
            this.Tooltip = string.Empty;
            this.Shortcut = Forms.Shortcut.None;
            this.Image = null;
            this.Events = ProjectEvent.Scenes;
        }

        protected override void OnExecute(params object[] values)
        {

        }

        protected override void OnUpdate()
        {
            // Disabled and hidden on every update, whatever the project state.
            this.Enabled = false;
            this.Visible = false;
        }
    }
}
