namespace Zaldaren.Design.UI.Ribbon
{
    /// <summary>
    /// The text box inside a RibbonTextEntry.
    /// </summary>
    public class RibbonTextBox : System.Windows.Forms.TextBox
    {
        public RibbonTextBox()
        {
            BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }
    }
}
