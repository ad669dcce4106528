using System.Drawing;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// A column of a GridList: its header, the data ID of the values it shows, how it shows them,
    /// its width (stretching columns share the free width by their widths), and how editing its
    /// cells behaves.
    /// </summary>
    public class GridListColumn
    {
        private string header;
        private string dataid;
        private GridListItemDisplayType displaytype;
        private int width;
        private bool stretch;
        private bool visible = true;
        private bool centertext;
        private bool drawimageborder;
        private Size customimagesize = Size.Empty;
        private bool deleteitemonnull;
        private string firstrownulltext = string.Empty;
        private bool hasbutton;
        private int maxtextlength;
        private bool usealternatefont;

        public GridListColumn(string header, string dataID, GridListItemDisplayType displayType, int width, bool stretch)
        {
            this.header = header;
            dataid = dataID;
            displaytype = displayType;
            this.width = width;
            this.stretch = stretch;
        }

        public string Header
        {
            get { return header; }
        }

        public string DataID
        {
            get { return dataid; }
        }

        public GridListItemDisplayType DisplayType
        {
            get { return displaytype; }
        }

        /// <summary>Width in pixels; for a stretching column its share of the free width.</summary>
        public int Width
        {
            get { return width; }
        }

        public bool Stretch
        {
            get { return stretch; }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        public bool CenterText
        {
            get { return centertext; }
            set { centertext = value; }
        }

        public bool DrawImageBorder
        {
            get { return drawimageborder; }
            set { drawimageborder = value; }
        }

        /// <summary>Size images are drawn at; Empty fits them to the row.</summary>
        public Size CustomImageSize
        {
            get { return customimagesize; }
            set { customimagesize = value; }
        }

        /// <summary>True removes the row's item when its text is cleared.</summary>
        public bool DeleteItemOnNull
        {
            get { return deleteitemonnull; }
            set { deleteitemonnull = value; }
        }

        /// <summary>Hint shown in the first empty row, where typing adds an item.</summary>
        public string FirstRowNullText
        {
            get { return firstrownulltext; }
            set { firstrownulltext = value ?? string.Empty; }
        }

        /// <summary>True draws a "..." button in the cell that starts editing it.</summary>
        public bool HasButton
        {
            get { return hasbutton; }
            set { hasbutton = value; }
        }

        /// <summary>Longest text an edit accepts; 0 for no limit.</summary>
        public int MaxTextLength
        {
            get { return maxtextlength; }
            set { maxtextlength = value; }
        }

        /// <summary>True shows the cells in the group's AlternateRTFFont (when it has one).</summary>
        public bool UseAlternateFont
        {
            get { return usealternatefont; }
            set { usealternatefont = value; }
        }
    }
}
