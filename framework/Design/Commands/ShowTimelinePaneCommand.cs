namespace Zaldaren.Design.Commands
{
    /// <summary>
    /// Shows or hides the timeline pane of the slide view.
    /// </summary>
    public class ShowTimelinePaneCommand : BaseCommand
    {
        public ShowTimelinePaneCommand()
        {
            Text = "&Timeline";
            Tooltip = "Timeline|Show or hide the timeline pane.";
            TrackChanges = false;
        }

        protected override void OnExecute(params object[] values)
        {
            Checked = !Checked;
            // PENDING(job 8): the slide view has no timeline pane yet to show or hide.
        }

        protected override void OnUpdate()
        {
            Enabled = HasProject;
        }
    }
}
