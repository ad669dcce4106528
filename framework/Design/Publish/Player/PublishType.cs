using System;

namespace Zaldaren.Design.Publish.Player
{
    /// <summary>
    /// What a publish run is for; content and player adapt to it.
    /// </summary>
    [Flags]
    public enum PublishType
    {
        None = 0,
        /// <summary>A real publish to a destination.</summary>
        Publish = 1,
        /// <summary>A preview in a temporary folder.</summary>
        Preview = 2,
        /// <summary>Reports to a learning management system.</summary>
        LMS = 4,
        /// <summary>The LMS speaks SCORM (1.2 or 2004).</summary>
        SCORM = 8,
        /// <summary>Text is embedded in the content, not rendered by the player.</summary>
        Embedded = 16,
        /// <summary>Published into a host presentation.</summary>
        FlashPresentation = 32,
        /// <summary>Only the content library, for a player that shows several contents.</summary>
        MuliContentLibraryOnly = 64
    }
}
