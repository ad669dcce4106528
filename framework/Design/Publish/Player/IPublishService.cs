using System.Drawing;
using Zaldaren.Chico;

namespace Zaldaren.Design.Publish.Player
{
    /// <summary>
    /// The publish run the project, scenes, slides and shapes write their content into.
    /// </summary>
    public interface IPublishService
    {
        /// <summary>The content being built.</summary>
        ccContent Content { get; }

        PublishType PublishType { get; }

        PublishParts Parts { get; }

        /// <summary>Folder the content files are written to.</summary>
        string ContentFolder { get; }

        PlayerTemplate PlayerTemplate { get; }

        /// <summary>Returns the content's scene of that name, adding it when missing.</summary>
        ccScene GetScene(string name);

        /// <summary>Notes text whose glyphs the player font must embed, in the template's font.</summary>
        void AddTextToEmbed(string text);

        /// <summary>Notes text whose glyphs the player font must embed.</summary>
        void AddTextToEmbed(string fontName, FontStyle style, string text);

        /// <summary>A condition that holds when the player variable equals the value.</summary>
        ccCondition CreateVariableCondition(string name, bool value);
    }
}
