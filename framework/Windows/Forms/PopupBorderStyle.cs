namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Border of a Popup window.
    /// </summary>
    public enum PopupBorderStyle
    {
        None,
        FixedSingle,
        SystemBorder
    }
}
