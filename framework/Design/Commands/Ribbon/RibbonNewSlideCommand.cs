namespace Zaldaren.Design.Commands.Ribbon
{
    /// <summary>
    /// The ribbon's New Slide button; the program says what kind of slide it adds.
    /// </summary>
    public abstract class RibbonNewSlideCommand : NewSlideCommand
    {
        protected RibbonNewSlideCommand()
        {
            Text = "New\r\nSlide";
        }
    }
}
