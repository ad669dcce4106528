/*
 * Holds the colours and the item font that a grid list reads when it draws. Each property wraps a
 * field that has a default, so a new instance already describes a complete look, and each setting
 * can be changed on its own.
 */
using System.Drawing;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Colours and font of a GridList.
    /// </summary>
    public class GridListAppearance
    {
        private bool alternaterowcolors = true;
        private Color evenrowcolor = Color.FromArgb(247, 248, 250);
        private Color oddrowcolor = Color.White;
        private Color selectedrowcolor = Color.FromArgb(193, 210, 238);
        private Color groupheadercolor = Color.FromArgb(221, 226, 236);
        private Color headercolor = Color.FromArgb(234, 237, 243);
        private Color gridlinecolor = Color.FromArgb(218, 220, 226);
        /// <summary>
        /// One Font instance per appearance object; assigning a new font swaps the reference and
        /// does not dispose the old one.
        /// </summary>
        private Font itemfont = new Font("Tahoma", 8.25F);

        public bool AlternateRowColors
        {
            get { return alternaterowcolors; }
            set { alternaterowcolors = value; }
        }

        public Color EvenRowColor
        {
            get { return evenrowcolor; }
            set { evenrowcolor = value; }
        }

        public Color OddRowColor
        {
            get { return oddrowcolor; }
            set { oddrowcolor = value; }
        }

        public Color SelectedRowColor
        {
            get { return selectedrowcolor; }
            set { selectedrowcolor = value; }
        }

        public Color GroupHeaderColor
        {
            get { return groupheadercolor; }
            set { groupheadercolor = value; }
        }

        public Color HeaderColor
        {
            get { return headercolor; }
            set { headercolor = value; }
        }

        public Color GridLineColor
        {
            get { return gridlinecolor; }
            set { gridlinecolor = value; }
        }

        public Font ItemFont
        {
            get { return itemfont; }
            // A null font is ignored and the current font is kept, so ItemFont never returns null.
            set { itemfont = value ?? itemfont; }
        }
    }
}
