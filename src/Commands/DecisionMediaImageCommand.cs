/*
 * The "Media" ribbon button. Its own OnExecute does nothing: its actions come from the
 * DecisionMediaRibbonPopup it exposes through IRibbonPopupCommand. OnUpdate disables the button on
 * slides whose decision is a Hotspot or a ResultsDecision, resets its image and calls
 * NotifyUpdated. Other media commands in this document call Update on it by the name
 * "DecisionMediaImage" after they change media.
 */
using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Design.Commands.Ribbon;
using Zaldaren.Design.UI.Ribbon;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Shapes.Decisions;

using Zaldaren.Quizmaker.Project;
using RibbonPopup = Zaldaren.Design.UI.Ribbon.RibbonPopup;

namespace Zaldaren.Quizmaker.Commands
{
    public class DecisionMediaImageCommand : BaseMediaCommand, IRibbonPopupCommand
    {
        /// <summary>
        /// Created on the first read of Popup and reused for the life of the command.
        /// </summary>
        DecisionMediaRibbonPopup popup;

        public DecisionMediaImageCommand()
        {
            this.Visible = true;
            this.Enabled = true;
            this.Text = "Media" + "\r\n";
            this.Tooltip = "Media |Add an Image, SWF, or FLV movie to this question.";
            this.Image = Zaldaren.Resources.StockResources.GetSharedImage(Zaldaren.Resources.StockImages.Image);
            this.QuickAccessKey = "M";
            ShowF1 = true;
            this.Events = ProjectEvent.DecisionChange|ProjectEvent.TemplateChange;
        }

        protected override void OnUpdate()
        {
            // Starts as enabled, so a missing slide or a slide without a decision leaves the
            // button enabled.
            bool enabled = true;
            if (Zaldaren.Design.Project.CurrentSlide != null)
            {
                IDecision decision = Zaldaren.Design.Project.CurrentSlide.Decision;
                if (decision != null)
                {
                    if (decision is Hotspot || decision is ResultsDecision)
                    {
                        enabled = false;
                    }
                }
            }

            this.Image = Zaldaren.Resources.StockResources.GetSharedImage(Zaldaren.Resources.StockImages.Image);
            this.Enabled = enabled;
            this.NotifyUpdated();
        }

        protected override void OnExecute(params object[] values)
        {
        }

        #region IRibbonPopupCommand Members

        public RibbonPopup Popup
        {
            get
            {
                if (popup == null)
                {
                    popup = new DecisionMediaRibbonPopup();
                }
                return popup;
            }
        }

        #endregion
    }
}
