/*
 * Quiz-specific subclasses of the edit-form ribbon commands. They swap in quiz images and add view
 * or selection events, so each command's visibility follows the editor view. The clipboard chunks
 * divide the views between them: one covers the content and decision views, the other the slide
 * view. The choices chunk appears only in the decision view for non-explanation questions. The
 * layout command is disabled for a results question whose slide is hidden.
 */
using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Design.Commands.Ribbon;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Quizmaker.Shared;
using Divelements.SandRibbon;
using Command = Zaldaren.Design.Commands.Command;

namespace Zaldaren.Quizmaker.Commands
{
	using Resources = Zaldaren.Quizmaker.Shared.Resources;
	public class RibbonEditFormViewFormCommand : Zaldaren.Design.Commands.Ribbon.RibbonEditFormViewFormCommand
	{
        public RibbonEditFormViewFormCommand()
            : base()
        {
            Image = Resources.GetSharedImage(Resources.SharedImages.ImageQuestion);
        }

    }

    public class RibbonEditFormViewLayoutCommand : Zaldaren.Design.Commands.Ribbon.RibbonEditFormViewLayoutCommand
    {
        public RibbonEditFormViewLayoutCommand()
            : base()
        {
            // Selection events are added so the results-slide check below reruns when the
            // selection changes.
            Events |= ProjectEvent.SelectionChanged;
            Image = Resources.GetSharedImage(Resources.SharedImages.ImageLayout);
            
        }

        protected override void OnUpdate()
        {
            // The base update runs first; the lines below then replace the Enabled value it set.
            base.OnUpdate();
            // enable the Show Hide Result Slide subitem of Layout only if the Result Slide is currently Shown 
            // it's too much of a problem if we allow the hide behavior and let users hide it 
            // as it gets quite involved to handle the hide/show result slide scenario
            if (Quizmaker.CurrentQuestion is ResultsQuestion)
            {
                var resultsDecision = Quizmaker.CurrentQuestion.Decision as ResultsDecision;
                // For a results question whose decision is not a ResultsDecision, the Enabled
                // value from the base update is kept.
                if (resultsDecision != null)
                    Enabled = resultsDecision.DisplaySlide;
            }
            else
                Enabled = true;
        }
    }

    public class RibbonEditFormViewChunkCommand : RibbonChunkCommand
    {
        /// <summary>
        /// The constructor is private, so code outside this class cannot create it with new.
        /// </summary>
        private RibbonEditFormViewChunkCommand()
            : base()
        {
            Text = "Show";
            // Added with |= so the events set by the base constructor stay in place.
            Events |= ProjectEvent.ViewChanged;
        }

        protected override void OnUpdate()
        {
            // Shown in every view except the content view.
            Visible = View != Design.Views.Content;
        }
    }

    public class RibbonChunkClipboardCommand : Zaldaren.Design.Commands.Ribbon.RibbonChunkClipboardCommand
    {
        public RibbonChunkClipboardCommand()
            : base()
        {
            Events |= ProjectEvent.ViewChanged;
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            // Together with the slide-view clipboard chunk below, exactly one of the two is
            // visible in the content, decision and slide views.
            Visible = (View == Design.Views.Content || View == Design.Views.Decision);
        }
    }

    public class RibbonChunkFormViewClipboard : Zaldaren.Design.Commands.Ribbon.RibbonChunkClipboardCommand
    {
        public RibbonChunkFormViewClipboard()
            : base()
        {
            Events |= ProjectEvent.ViewChanged;
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            // The counterpart of the clipboard chunk above, shown only in the slide view.
            Visible = (View == Design.Views.Slide);
        }
    }

    public class RibbonFormViewPasteCommand : RibbonPasteCommand
    {
        public RibbonFormViewPasteCommand()
            : base()
        {
            Image = Zaldaren.Resources.StockResources.GetSharedImage(Zaldaren.Resources.StockImages.ImagePaste);
        }
    }

    public class RibbonChunkChoices : RibbonChunkCommand
    {
        public RibbonChunkChoices()
            : base()
        {
            Text = "Choices";
            Events |= ProjectEvent.ViewChanged;
            QuickAccessKey = "CH";
        }

        protected override void OnUpdate()
        {
            Visible = Quizmaker.View == Design.Views.Decision && !(Quizmaker.CurrentQuestion is ExplanationQuestion);
            // Forced on at every update; only visibility depends on the view and the question
            // type.
            Enabled = true;
        }

    }
}
