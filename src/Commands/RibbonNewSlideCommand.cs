/*
 * Quizmaker overrides of shared design commands. The new-slide, insert-layout and master-layout
 * commands are kept disabled and hidden. The timeline commands are enabled only in the normal
 * view, and the preview-select command swaps in a question popup. In dialog mode the spelling
 * command hands off to the edit form's spelling command; otherwise it runs the base check and
 * refreshes the question list. The two ribbon spelling variants differ only in text and image.
 */
namespace Zaldaren.Quizmaker.Commands
{
    public class RibbonNewSlideCommand : Design.Commands.Ribbon.RibbonNewSlideCommand
    {
        protected RibbonNewSlideCommand()
            : base()
        {
            // Clears the shortcut inherited from the base new-slide command. With OnExecute empty
            // and OnUpdate hiding it, the command adds no slide.
            this.Shortcut = System.Windows.Forms.Shortcut.None;
        }

        protected override void OnExecute(params object[] values)
        {

        }

        protected override void OnUpdate()
        {
            // The base OnUpdate is not called, so nothing re-enables the command.
            this.Enabled = false;
            this.Visible = false;
        }
    }

    public class NewSlideCommand : Design.Commands.NewSlideCommand
    {
        protected NewSlideCommand()
            : base()
        {
            this.Shortcut = System.Windows.Forms.Shortcut.None;
        }

        protected override void OnExecute(params object[] values)
        {

        }

        protected override void OnUpdate()
        {
            this.Enabled = false;
            this.Visible = false;
        }
    }

    public class RibbonInsertLayoutCommand : Design.Commands.Ribbon.RibbonInsertLayoutCommand
    {
        public RibbonInsertLayoutCommand()
        {
            // Set in the constructor as well as in OnUpdate, so the command starts out hidden
            // before its first update.
            this.Enabled = false;
            this.Visible = false;
        }

        protected override void OnUpdate()
        {
            this.Enabled = false;
            this.Visible = false;
        }
    }

    public class RibbonChunkMasterLayoutCommand : Design.Commands.Ribbon.RibbonChunkMasterLayoutCommand
    {
        public RibbonChunkMasterLayoutCommand()
        {
            this.Enabled = false;
            this.Visible = false;
        }

        protected override void OnUpdate()
        {
            this.Enabled = false;
            this.Visible = false;
        }
    }

    public class RibbonShowTimelineCommand : Design.Commands.Ribbon.RibbonShowTimelineCommand
    {
        public RibbonShowTimelineCommand()
            : base()
        {
        }

        protected override void OnUpdate()
        {
            // The base update runs first, and its Visible and Enabled results are then replaced:
            // the command is always visible and enabled only in the normal view.
            base.OnUpdate();

            this.Visible = true;
            this.Enabled = (Design.Commands.BaseCommand.View == Design.Views.Normal);
        }
    }

    public class RibbonTimelinePaneCommand : Design.Commands.Ribbon.RibbonTimelinePaneCommand
    {
        public RibbonTimelinePaneCommand()
            : base()
        {
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();

            this.Visible = true;
            this.Enabled = (Design.Commands.BaseCommand.View == Design.Views.Normal);
        }
    }

    public class ShowTimelinePaneCommand : Design.Commands.ShowTimelinePaneCommand
    {
        public ShowTimelinePaneCommand()
            : base()
        {
        }

        protected override void OnUpdate()
        {
            // Unlike the ribbon versions, Visible is left to the base update; only Enabled is
            // replaced.
            base.OnUpdate();

            this.Enabled = (Design.Commands.BaseCommand.View == Design.Views.Normal);
        }
    }

    /// <summary>
    /// The attribute gives this class the base command's name, RibbonPreviewSelectSlide.
    /// </summary>
    [Zaldaren.Windows.Forms.Command("RibbonPreviewSelectSlide")]
    public class RibbonPreviewSelectQuestionCommand : Design.Commands.Ribbon.RibbonPreviewSelectSlideCommand
    {
        public RibbonPreviewSelectQuestionCommand()
            : base()
        {
        }

        /// <summary>
        /// Factory hook; returning the question popup is this class's only change to the base
        /// command.
        /// </summary>
        protected override Design.UI.Ribbon.Popups.PreviewSelectRibbonPopup CreatePopupInstance()
        {
            return new Zaldaren.Quizmaker.Forms.Controls.Ribbon.PreviewSelectQuestionRibbonPopup();
        }
    }

    public class SpellingCommand : Design.Commands.SpellingCommand
    {
        public SpellingCommand()
            : base()
        {
        }

        protected override void OnExecute(params object[] values)
        {
            // With no project file open, executing does nothing.
            if (Zaldaren.Design.ProjectFile.Current != null)
            {

                // In dialog mode, spelling is passed to the edit form's command, and only when a
                // question is current and the edit control exists. Outside dialog mode, the base
                // check runs and then the question list is refreshed.
                if (Quizmaker.Quiz.InDialogMode)
                {
                    if (Quizmaker.CurrentQuestion != null && Quizmaker.MainForm.EditQuestionForm.EditControl != null)
                    {
                        Design.Commands.Command.GetCommand("RibbonEditFormSpelling").Execute();
                    }
                }
                else
                {
                    base.OnExecute(values);
                    Quizmaker.MainForm.UpdateQuestionList();
                }
            }
        }
    }

    public class RibbonSpellingCommand : SpellingCommand
    {
        internal RibbonSpellingCommand()
            : base()
        {
            // The trailing line break is part of the label text.
            this.Text = "Spelling\r\n";
            this.Image = Zaldaren.Resources.StockResources.GetSharedImage(Zaldaren.Resources.StockImages.SpellingLarge);
            this.QuickAccessKey = "SP";
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();

            // The base update runs first, then Visible is forced on; Enabled stays as the base
            // left it.
            this.Visible = true;
        }
    }

    public class RibbonSpellingSmallCommand : SpellingCommand
    {
        internal RibbonSpellingSmallCommand()
            : base()
        {
            this.Text = string.Empty;
            this.Image = Zaldaren.Resources.StockResources.GetSharedImage(Zaldaren.Resources.StockImages.Spelling);
            this.QuickAccessKey = "SP";
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();

            this.Visible = true;
        }
    }
}
