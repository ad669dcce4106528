namespace Zaldaren.Design.Publish.Player
{
    /// <summary>
    /// A slide as the published content knows it.
    /// </summary>
    public interface IPublishSlide
    {
        /// <summary>Id of the slide in the content, which actions refer to.</summary>
        string Id { get; }
    }
}
