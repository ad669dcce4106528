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
        /// <summary>The question list too: other names of Edit.</summary>
        Results = Edit,
        Outline = Edit,
        Simple = Edit,
        Layout = Edit,
        List,
        Slide,
        /// <summary>The question editor's slide view: another name of Slide.</summary>
        FormEdit = Slide,
        Master,
        Decision,
        Content,
        /// <summary>The question editor's form.</summary>
        FormView,
        /// <summary>Another name of FormView.</summary>
        Form = FormView,
        Preview
    }
}
