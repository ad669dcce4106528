namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// A rich text editor; while one has the focus the ribbon's formatting works on it
    /// (Zaldaren.Design.UI.Ribbon.FormatterContext.RtfEditor).
    /// </summary>
    public interface IRtfEditor
    {
    }
}
