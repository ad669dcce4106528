namespace Zaldaren.Design.Commands.Ribbon
{
    /// <summary>The ribbon's button that shows or hides the timeline.</summary>
    public class RibbonShowTimelineCommand : ShowTimelinePaneCommand
    {
    }

    /// <summary>The ribbon's Timeline Pane button.</summary>
    public class RibbonTimelinePaneCommand : ShowTimelinePaneCommand
    {
        public RibbonTimelinePaneCommand()
        {
            Text = "Timeline\r\nPane";
        }
    }
}
