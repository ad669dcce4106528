namespace Zaldaren.Design.Commands
{
    /// <summary>
    /// Shows or hides the timeline pane of the slide view. The slide canvas is a stand-in (Stage)
    /// without a timeline pane, so only the command's check mark changes.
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
        }

        protected override void OnUpdate()
        {
            Enabled = HasProject;
        }
    }
}
