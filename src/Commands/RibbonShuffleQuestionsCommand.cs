/*
 * Toggle button for a question group's Randomize flag. On update it is enabled only when a group
 * is current, and its check mirrors the flag. Executing it flips the flag. Outside an update pass
 * it then refreshes the connect-question command, notifies scene listeners and refreshes the main
 * question list. OnCheckChanged is overridden with an empty body.
 */
using System;
using Zaldaren.Design.Commands;
using Zaldaren.Quizmaker.Project;

namespace Zaldaren.Quizmaker.Commands
{
    public class RibbonShuffleQuestionsCommand : BaseCommand
    {
        public RibbonShuffleQuestionsCommand()
            : base()
        {
            this.Text = "Randomize\r\nGroup";
            this.Events = Zaldaren.Design.Commands.ProjectEvent.Projects | Zaldaren.Design.Commands.ProjectEvent.Scenes;
            this.QuickAccessKey = "RG";

            this.Tooltip = "Randomize Group|Randomize the order questions in the current group are displayed.";
            this.Image = Zaldaren.Resources.StockResources.GetSharedImage(Zaldaren.Resources.StockImages.Shuffle);

            this.TrackChanges = false;
        }

        protected override void OnUpdate()
        {
            // Without a group the button is disabled and unchecked, but Visible keeps its previous
            // value.
            this.Enabled = Quizmaker.CurrentQuestionGroup != null;

            if (Quizmaker.CurrentQuestionGroup != null)
            {
                this.Visible = true;
                this.Checked = Quizmaker.CurrentQuestionGroup.Randomize;
            }
            else
            {
                this.Checked = false;
            }
        }

        protected override void OnExecute(params object[] values)
        {
            // Assumes a current group exists; without one, OnUpdate leaves the command disabled.
            Quizmaker.CurrentQuestionGroup.Randomize = !Quizmaker.CurrentQuestionGroup.Randomize;

            // During a refresh pass the dependent commands and question list are not refreshed,
            // which avoids re-entrant updates.
            if (!this.IsUpdating)
            {
                Zaldaren.Design.Commands.Command.GetCommand("RibbonConnectQuestion").Update();
                // The group changed: this check and the include count follow it.
                Zaldaren.Design.Commands.Command.Notify(Zaldaren.Design.Commands.ProjectEvent.Scenes);
                Quizmaker.MainForm.UpdateQuestionList();
            }
        }

        protected override void OnCheckChanged(EventArgs e)
        {
        }
    }
}
