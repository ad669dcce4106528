namespace Zaldaren.Design.Commands.Ribbon
{
    /// <summary>
    /// The command behind a ribbon tab: its caption and when it shows. Running it does nothing.
    /// </summary>
    public abstract class RibbonTabBaseCommand : BaseCommand
    {
        protected RibbonTabBaseCommand()
        {
            TrackChanges = false;
            Events |= ProjectEvent.ViewChanged;
        }

        protected override void OnExecute(params object[] values)
        {
            // A tab only groups chunks; there is nothing to run.
        }
    }

    /// <summary>The Home tab.</summary>
    public class RibbonTabHomeCommand : RibbonTabBaseCommand
    {
        public RibbonTabHomeCommand()
        {
            Text = "Home";
            QuickAccessKey = "H";
        }
    }

    /// <summary>The Insert tab.</summary>
    public class RibbonTabInsertCommand : RibbonTabBaseCommand
    {
        public RibbonTabInsertCommand()
        {
            Text = "Insert";
            QuickAccessKey = "N";
        }
    }
}
