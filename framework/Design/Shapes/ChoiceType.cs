namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// The kind of content a decision's choices hold.
    /// </summary>
    public enum ChoiceType
    {
        Text,
        Number,
        DropDown,
        DraggableImage
    }
}
