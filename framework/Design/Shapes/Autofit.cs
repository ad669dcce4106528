namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// How a text box fits its text: not at all, by growing the box, or by shrinking the text.
    /// </summary>
    public enum Autofit
    {
        None,
        AutofitText,
        ShrinkText
    }
}
