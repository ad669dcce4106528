namespace Zaldaren.Design
{
    /// <summary>
    /// The views a main form or the question editor can show.
    /// </summary>
    public enum Views
    {
        /// <summary>No project is open.</summary>
        Start,
        Normal,
        /// <summary>The list of scenes and slides (the question list).</summary>
        Edit,
        /// <summary>The question list too: another name of Edit.</summary>
        Results = Edit,
        List,
        Slide,
        Master,
        Layout,
        Design,
        Decision,
        Content,
        /// <summary>The question editor's form.</summary>
        FormView,
        Preview
    }
}
