namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// How a cell shows and edits its value. Edit, EditConverted, Text and RtfText edit text
    /// (EditConverted and RtfText hold RTF and show it as plain text); Checkbox and Boolean toggle
    /// a bool; Number, Integer and Decimal edit numbers (or pick from the value's ComboValues);
    /// String shows text read-only; Image shows the value's image with its text; BulletedList
    /// shows text with &lt;l&gt;links&lt;/l&gt;.
    /// </summary>
    public enum GridListItemDisplayType
    {
        String,
        Text,
        Edit,
        EditConverted,
        RtfText,
        Checkbox,
        Boolean,
        Number,
        Integer,
        Decimal,
        Image,
        BulletedList
    }
}
