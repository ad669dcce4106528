namespace Zaldaren.Design.Publish.Player
{
    /// <summary>
    /// The part a slide plays in the published content.
    /// </summary>
    public enum PublishSlideType
    {
        Normal,
        ResultsSlide
    }
}
