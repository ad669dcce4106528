namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// The kind of content a layout placeholder reserves room for.
    /// </summary>
    public enum PlaceholderType
    {
        None = 0,
        Title = 1,
        Body = 2,
        Text = 3,
        Content = 4,
        Decision = 5,
        Media = 6,
        /// <summary>Another name of Media.</summary>
        Movie = Media,
        StaticContent = 7
    }
}
