namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// The control a decision's choices are shown with.
    /// </summary>
    public enum ChoiceControlType
    {
        RadioButton,
        CheckBox,
        TextBox,
        TextNumber,
        WordBank,
        MatchingDD,
        MatchingDropDown,
        Sequencer,
        DragDrop,
        Hotspot,
        Likert
    }
}
