namespace Zaldaren.Design.Commands.Ribbon
{
    /// <summary>
    /// Chooses another layout for the current slide (through the ChangeLayout command).
    /// </summary>
    public class RibbonInsertLayoutCommand : BaseCommand
    {
        public RibbonInsertLayoutCommand()
        {
            Text = "Layout";
            Tooltip = "Layout|Choose the layout of the slide.";
            TrackChanges = false;
        }

        protected override void OnExecute(params object[] values)
        {
            Command.GetCommand("ChangeLayout").Execute(values);
        }
    }
}
