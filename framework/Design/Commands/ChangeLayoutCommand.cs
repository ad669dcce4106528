namespace Zaldaren.Design.Commands
{
    /// <summary>
    /// Changes the layout of the current slide; the program says how its slides are laid out.
    /// </summary>
    public abstract class ChangeLayoutCommand : BaseCommand
    {
        protected ChangeLayoutCommand()
        {
            Text = "&Layout";
            Tooltip = "Layout|Change the layout of the current slide.";
            TransactionName = "Change Layout";
        }
    }
}
