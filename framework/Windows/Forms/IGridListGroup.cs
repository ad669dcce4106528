using System.Drawing;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// A group of rows in a GridList: its title and items, how many of them a randomized group
    /// draws, and the fonts its RTF cells are shown in. AddItem and RemoveItem add a row typed
    /// into an empty line and remove one whose text was cleared (null when nothing is added).
    /// </summary>
    public interface IGridListGroup
    {
        IGridListItem[] GridListItems { get; }

        string Title { get; set; }

        /// <summary>Number of items drawn from the group, -1 for all.</summary>
        int IncludeCount { get; set; }

        bool Expanded { get; set; }

        bool Randomize { get; set; }

        Font DefaultRTFFont { get; }

        Color DefaultRTFColor { get; }

        Font AlternateRTFFont { get; }

        Color AlternateRTFColor { get; }

        IGridListItem AddItem();

        void RemoveItem(IGridListItem item);
    }
}
