namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// A destination the project can be published to, with the page that shows its settings.
    /// </summary>
    public interface IPublishTarget
    {
        /// <summary>The page of this target in the publish dialog; it sets itself here when created.</summary>
        BaseTarget UI { get; set; }

        Project Project { get; }

        /// <summary>Name shown on the target's tab.</summary>
        string Name { get; }

        /// <summary>Prefix of this target's parts of the publish settings.</summary>
        string Prefix { get; }

        /// <summary>Publishes the project with the settings on the page; false when it did not.</summary>
        bool Publish();
    }
}
