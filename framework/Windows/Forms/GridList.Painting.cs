/*
 * Lays out, scrolls and paints the grid, and turns cell values into display text. Row tops are
 * kept in content coordinates and become client coordinates by adding ContentTop and subtracting
 * ScrollOffset, while column edges come from ColumnSpans, which shares the free width among
 * stretch columns by weight. OnPaint computes the spans once, clips and paints each visible row,
 * then draws the drop line and finally the header. RTF cell text becomes plain text through one
 * static RichTextBox and a cache that all instances share. Painting also refills each row's link
 * areas, which later hit testing reads.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    public partial class GridList
    {
        private const int HeaderHeight = 20;
        private const int LinkWidth = 12;
        private const int ButtonWidth = 18;
        /// <summary>
        /// Content y of the drag drop line, or -1 for none; OnPaint shifts it by ContentTop and the
        /// scroll offset like a row top.
        /// </summary>
        private int dropindicator = -1;
        /// <summary>
        /// Created on first use and shared by PlainText and ReplaceRtfText in every list, so each
        /// call replaces its content.
        /// </summary>
        private static RichTextBox rtfconverter;
        /// <summary>
        /// Maps an RTF source string to its plain text; cleared whole once it holds more than 500
        /// entries.
        /// </summary>
        private static readonly Hashtable plaincache = new Hashtable();

        #region Geometry

        /// <summary>
        /// Client y where rows begin, which is below the header strip when it is shown.
        /// </summary>
        private int ContentTop
        {
            get { return showheader ? HeaderHeight : 0; }
        }

        /// <summary>
        /// Zero while the bar is hidden, so a stale Value left on the bar cannot shift the rows.
        /// </summary>
        private int ScrollOffset
        {
            get { return scrollbar.Visible ? scrollbar.Value : 0; }
        }

        /// <summary>
        /// Assumes rows are ordered by Top, so the last row's bottom is the total height: Top 380
        /// and Height 20 give 400.
        /// </summary>
        private int ContentHeight
        {
            get
            {
                if (rows.Count == 0)
                    return 0;
                GridListRow last = (GridListRow)rows[rows.Count - 1];
                return last.Top + last.Height;
            }
        }

        /// <summary>
        /// Width left for cells once a visible scrollbar is taken off.
        /// </summary>
        private int CellsWidth
        {
            get { return ClientSize.Width - (scrollbar.Visible ? scrollbar.Width : 0); }
        }

        private int NumberWidth
        {
            // 40 pixels for outline numbering, 30 for any other style, 0 for none.
            get { return numberingstyle == GridListNumberingStyle.None ? 0 : (numberingstyle == GridListNumberingStyle.Outline ? 40 : 30); }
        }

        private int LeftWidth
        {
            // The lock strip is added only when links are shown and a project is set, the same
            // test PaintItemRow uses.
            get { return NumberWidth + (showitemlinks && project != null ? LinkWidth : 0); }
        }

        /// <summary>The row's rectangle in client coordinates.</summary>
        internal Rectangle RowBounds(GridListRow row)
        {
            // row.Top is a content coordinate, so the header height is added and the scroll
            // position is subtracted.
            return new Rectangle(0, ContentTop + row.Top - ScrollOffset, CellsWidth, row.Height);
        }

        /// <summary>Left edge and width of each column, hidden ones 0 wide.</summary>
        private Rectangle[] ColumnSpans()
        {
            int count = columns == null ? 0 : columns.Length;
            Rectangle[] spans = new Rectangle[count];
            // free starts as the width to the right of the number and link strip; fixed columns
            // take their width out of it, and stretch columns add their Width, at least 1, as a
            // weight.
            int free = CellsWidth - LeftWidth;
            int weights = 0;
            for (int i = 0; i < count; i++)
            {
                if (!columns[i].Visible)
                    continue;
                if (columns[i].Stretch)
                    weights += Math.Max(1, columns[i].Width);
                else
                    free -= columns[i].Width;
            }
            // Fixed columns wider than the view would leave free negative, so stretch columns get
            // 0 before their 20-pixel minimum is applied.
            free = Math.Max(0, free);
            int x = LeftWidth;
            for (int i = 0; i < count; i++)
            {
                int w = 0;
                if (columns[i].Visible)
                    w = columns[i].Stretch ? Math.Max(20, free * Math.Max(1, columns[i].Width) / Math.Max(1, weights)) : columns[i].Width;
                // Only X and Width are meaningful; callers take Y and Height from the row.
                spans[i] = new Rectangle(x, 0, w, 0);
                x += w;
            }
            return spans;
        }

        private Rectangle CellBounds(GridListRow row, int column)
        {
            Rectangle r = RowBounds(row);
            // Recomputes every span on each call, so this is not meant for loops over many cells.
            Rectangle span = ColumnSpans()[column];
            return new Rectangle(span.X, r.Y, span.Width, r.Height);
        }

        private void UpdateScrollbar()
        {
            // Never below 1, so a control shorter than the header still gives a positive
            // LargeChange.
            int visible = Math.Max(1, ClientSize.Height - ContentTop);
            bool needed = showscrollbar && ContentHeight > visible;
            scrollbar.Visible = needed;
            if (needed)
            {
                // With Maximum at the content height and LargeChange at the visible height, the
                // highest Value a user can reach is Maximum - LargeChange + 1: content 400 and
                // visible 150 give 251.
                scrollbar.Maximum = ContentHeight;
                scrollbar.LargeChange = visible;
                // Pulls the value back after rows shrink or the control grows, so no blank band is
                // left below the last row.
                if (scrollbar.Value > ContentHeight - visible + 1)
                    scrollbar.Value = Math.Max(0, ContentHeight - visible + 1);
            }
            else
            {
                // Going back to 0 keeps the rows starting at the top once the bar is hidden.
                scrollbar.Value = 0;
            }
        }

        private void scrollbar_ValueChanged(object sender, EventArgs e)
        {
            // Ends any edit in progress before the rows move under it.
            CommitEdit();
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // A new height changes both whether the bar is needed and its page size.
            UpdateScrollbar();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!scrollbar.Visible)
                return;
            // Each wheel notch moves three item rows; only the sign of Delta is used, so a large
            // delta still scrolls one step.
            int value = scrollbar.Value - Math.Sign(e.Delta) * 3 * ItemRowHeight;
            // Clamped to the same reachable range as UpdateScrollbar; setting Value raises
            // ValueChanged, which repaints.
            scrollbar.Value = Math.Max(0, Math.Min(value, scrollbar.Maximum - scrollbar.LargeChange + 1));
        }

        /// <summary>Scrolls the item's row into view.</summary>
        private void EnsureVisible(IGridListItem item)
        {
            GridListItem wrapper = Wrapper(item);
            // Nothing happens without a row or while everything already fits.
            if (wrapper == null || wrapper.Row == null || !scrollbar.Visible)
                return;
            GridListRow row = wrapper.Row;
            int visible = ClientSize.Height - ContentTop;
            // A row above the view is aligned to the top edge; a row below it is aligned to the
            // bottom edge, clamped to the reachable range.
            if (row.Top < scrollbar.Value)
                scrollbar.Value = row.Top;
            else if (row.Top + row.Height > scrollbar.Value + visible)
                scrollbar.Value = Math.Min(scrollbar.Maximum - scrollbar.LargeChange + 1, row.Top + row.Height - visible);
        }

        #endregion

        #region Values and text

        /// <summary>The row's value for the column, or null.</summary>
        private static GridListItemValue ValueOf(GridListRow row, GridListColumn column)
        {
            // Group header rows have no item, so they have no values.
            if (row.Item == null)
                return null;
            GridListItemValues values = row.Item.Item.Values;
            // Columns find their value by DataID, not by position.
            return values == null ? null : values[column.DataID];
        }

        /// <summary>The value that spans the whole row, or null.</summary>
        private static GridListItemValue SpanningValue(GridListRow row)
        {
            return row.Item == null ? null : SpanningValue(row.Item.Item.Values);
        }

        private static GridListItemValue SpanningValue(GridListItemValues values)
        {
            if (values != null)
            {
                // The first value that overrides columns wins; any later one is ignored.
                foreach (GridListItemValue value in values)
                {
                    if (value.OverrideColumns)
                        return value;
                }
            }
            return null;
        }

        /// <summary>The plain text of an RTF string (other strings as they are).</summary>
        internal static string PlainText(object value)
        {
            if (value == null)
                return string.Empty;
            string s = value as string;
            if (s == null)
                return Convert.ToString(value);
            // Only strings starting with the RTF header are parsed; everything else is shown as it
            // is.
            if (!s.StartsWith(@"{\rtf"))
                return s;
            string plain = (string)plaincache[s];
            if (plain == null)
            {
                if (rtfconverter == null)
                    rtfconverter = new RichTextBox();
                try
                {
                    rtfconverter.Rtf = s;
                    // Mono's box gives the closing paragraph mark as a line break, which a cell's one line shows as a box.
                    plain = rtfconverter.Text.TrimEnd('\r', '\n');
                }
                catch (ArgumentException)
                {
                    // RTF the box rejects is shown raw rather than as empty.
                    plain = s;
                }
                // Clearing everything at once keeps memory bounded, at the cost of converting the
                // texts again.
                if (plaincache.Count > 500)
                    plaincache.Clear();
                plaincache[s] = plain;
            }
            return plain;
        }

        /// <summary>The RTF with its text replaced by plain text, keeping the first run's format.</summary>
        internal static string ReplaceRtfText(string rtf, string text)
        {
            if (rtfconverter == null)
                rtfconverter = new RichTextBox();
            try
            {
                rtfconverter.Rtf = rtf;
            }
            catch (ArgumentException)
            {
                // Unparsable RTF gives back the plain text with no format.
                return text;
            }
            rtfconverter.SelectAll();
            rtfconverter.SelectedText = text;
            // Mono's SelectAll after setting Rtf selects nothing (and a whole line replaced loses its
            // format), so the text goes in front of the old one, in its format; the old one is removed.
            rtfconverter.Select(text.Length, rtfconverter.TextLength - text.Length);
            rtfconverter.SelectedText = string.Empty;
            return rtfconverter.Rtf;
        }

        private static string DisplayText(GridListItemValue value)
        {
            if (value == null || value.Value == null)
                return string.Empty;
            // Floating values show at most two decimals in the current culture: 3.14159 gives
            // "3.14" and 2.0 gives "2".
            if (value.Value is float || value.Value is double)
                return Convert.ToDouble(value.Value).ToString("0.##");
            return PlainText(value.Value);
        }

        private static bool IsCheck(GridListItemDisplayType type)
        {
            return type == GridListItemDisplayType.Checkbox || type == GridListItemDisplayType.Boolean;
        }

        private static bool IsEditable(GridListItemDisplayType type)
        {
            // Read-only display types are strings, images, bulleted lists and check types; every
            // other type counts as editable.
            return type != GridListItemDisplayType.String && type != GridListItemDisplayType.Image
                && type != GridListItemDisplayType.BulletedList && !IsCheck(type);
        }

        #endregion

        #region Painting

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            // Spans are computed once and passed down, so header and rows use the same column
            // edges.
            Rectangle[] spans = ColumnSpans();
            foreach (GridListRow row in rows)
            {
                Rectangle r = RowBounds(row);
                // Skips rows entirely above the content area (scrolled under the header), below
                // the control, or outside the damaged area.
                if (r.Bottom < ContentTop || r.Top > ClientSize.Height || !r.IntersectsWith(e.ClipRectangle))
                    continue;
                // Clipping keeps row paint out of the header strip and the scrollbar column.
                g.SetClip(Rectangle.Intersect(r, new Rectangle(0, ContentTop, CellsWidth, ClientSize.Height)));
                if (row.IsHeader)
                    PaintGroupHeader(g, row, r);
                else
                    PaintItemRow(g, row, r, spans);
                g.ResetClip();
            }
            if (dropindicator >= 0)
            {
                int y = ContentTop + dropindicator - ScrollOffset;
                using (Pen pen = new Pen(Color.Black, 2))
                    g.DrawLine(pen, LeftWidth, y, CellsWidth, y);
            }
            // The header is painted last so nothing from rows scrolled under it shows through.
            if (showheader)
                PaintHeader(g, spans);
            base.OnPaint(e);
        }

        private void PaintHeader(Graphics g, Rectangle[] spans)
        {
            Rectangle r = new Rectangle(0, 0, CellsWidth, HeaderHeight);
            using (SolidBrush brush = new SolidBrush(appearance.HeaderColor))
                g.FillRectangle(brush, r);
            using (Pen pen = new Pen(appearance.GridLineColor))
            {
                g.DrawLine(pen, 0, r.Bottom - 1, r.Right, r.Bottom - 1);
                for (int i = 0; i < spans.Length; i++)
                {
                    if (spans[i].Width == 0)
                        continue;
                    // Header text keeps 4 pixels of padding on each side of the column.
                    Rectangle cell = new Rectangle(spans[i].X + 4, 0, spans[i].Width - 8, HeaderHeight);
                    TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
                    // Check columns get centred headers to sit over their centred boxes.
                    if (columns[i].CenterText || IsCheck(columns[i].DisplayType))
                        flags |= TextFormatFlags.HorizontalCenter;
                    TextRenderer.DrawText(g, columns[i].Header, Font, cell, ForeColor, flags);
                    // The short separator at each column's right edge leaves 3 pixels above and 4
                    // below.
                    g.DrawLine(pen, spans[i].Right - 1, 3, spans[i].Right - 1, HeaderHeight - 4);
                }
            }
        }

        private void PaintGroupHeader(Graphics g, GridListRow row, Rectangle r)
        {
            IGridListGroup grp = row.Group;
            using (SolidBrush brush = new SolidBrush(appearance.GroupHeaderColor))
                g.FillRectangle(brush, r);
            // The 9-pixel box always gets the minus bar; a collapsed group also gets the upright
            // bar, making a plus.
            Rectangle glyph = GlyphBounds(r);
            g.FillRectangle(Brushes.White, glyph);
            g.DrawRectangle(SystemPens.ControlDark, glyph);
            int mid = glyph.Top + glyph.Height / 2;
            g.DrawLine(Pens.Black, glyph.Left + 2, mid, glyph.Right - 2, mid);
            if (!grp.Expanded)
                g.DrawLine(Pens.Black, glyph.Left + glyph.Width / 2, glyph.Top + 2, glyph.Left + glyph.Width / 2, glyph.Bottom - 2);

            string count = GroupCountText(grp, row);
            Size countsize = TextRenderer.MeasureText(g, count, Font);
            // The title gets what is left after the glyph, 12 pixels of margin and the measured
            // count text.
            Rectangle title = new Rectangle(glyph.Right + 6, r.Top, r.Width - glyph.Right - 12 - countsize.Width, r.Height);
            using (Font bold = new Font(appearance.ItemFont, FontStyle.Bold))
                TextRenderer.DrawText(g, grp.Title, bold, title, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            if (count.Length > 0)
                TextRenderer.DrawText(g, count, Font, new Rectangle(r.Right - countsize.Width - 8, r.Top, countsize.Width + 4, r.Height), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
            // The group frame shows only when no items are selected, so it never competes with
            // item selection.
            if (grp == selectedgroup && selected.Count == 0)
            {
                using (Pen pen = new Pen(SystemColors.Highlight, 2))
                    g.DrawRectangle(pen, r.Left + 1, r.Top + 1, r.Width - 3, r.Height - 3);
            }
            using (Pen pen = new Pen(appearance.GridLineColor))
                g.DrawLine(pen, r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);
        }

        /// <summary>The header's count: rows in the group, or how many of them a randomized group draws.</summary>
        private string GroupCountText(IGridListGroup grp, GridListRow header)
        {
            // Groups missing from groupcounts count as 0.
            object counted = groupcounts[grp];
            int n = counted != null ? (int)counted : 0;
            // For a locked last group, its own text replaces the count whenever that text is set.
            if (lastgrouplocked && header.GroupIndex == Groups.Length - 1 && lockedlastgroupchecktext.Length > 0)
                return lockedlastgroupchecktext;
            if (displaycountmode == GridListDisplayCount.Column)
                return n == 1 ? "1 item" : n + " items";
            if (displaycountmode == GridListDisplayCount.Set || showgroupincludeoption || showgroupincludecombo)
            {
                int include = grp.IncludeCount;
                // Example: a randomized group with IncludeCount 5 of 20 rows shows "Draw 5 of 20";
                // an IncludeCount of -1 or 20 shows "All 20".
                return grp.Randomize && include >= 0 && include < n ? string.Format("Draw {0} of {1}", include, n) : string.Format("All {0}", n);
            }
            return string.Empty;
        }

        private static Rectangle GlyphBounds(Rectangle header)
        {
            // A 9-by-9 box 6 pixels in from the left, centred vertically in the header.
            return new Rectangle(header.Left + 6, header.Top + (header.Height - 9) / 2, 9, 9);
        }

        private void PaintItemRow(Graphics g, GridListRow row, Rectangle r, Rectangle[] spans)
        {
            bool isselected = row.Item != null && selected.Contains(row.Item.Item);
            // Selection overrides the stripes; with alternation on, odd RowIndex rows use
            // EvenRowColor.
            Color back = isselected ? appearance.SelectedRowColor
                : appearance.AlternateRowColors && row.RowIndex % 2 == 1 ? appearance.EvenRowColor : appearance.OddRowColor;
            using (SolidBrush brush = new SolidBrush(back))
                g.FillRectangle(brush, r);
            Font font = appearance.ItemFont;
            // Numbers are right-aligned 4 pixels short of the number strip, in grey.
            if (row.Number.Length > 0)
                TextRenderer.DrawText(g, row.Number, font, new Rectangle(0, r.Top, NumberWidth - 4, r.Height), SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
            if (showitemlinks && project != null && row.Item != null)
                PaintLinks(g, row.Item.Item.Link, new Rectangle(NumberWidth, r.Top, LinkWidth, r.Height));
            // Link areas are rebuilt on each paint, so rows OnPaint skips keep the areas from
            // their last paint.
            row.Links.Clear();

            GridListItemValues values = row.Item != null ? row.Item.Item.Values : null;
            GridListItemValue spanning = SpanningValue(values);
            // A spanning value covers all columns from the left strip; it is passed with no
            // column, so its text is never greyed.
            if (spanning != null)
            {
                Rectangle cell = new Rectangle(LeftWidth + 4, r.Top, r.Width - LeftWidth - 8, r.Height);
                PaintValue(g, row, spanning, spanning.OverrideColumnDisplayType, null, cell, font);
            }
            else if (columns != null)
            {
                // Placeholder text goes only in the first of a run of empty rows.
                bool firstempty = row.Item == null && IsFirstEmptyRow(row);
                for (int i = 0; i < columns.Length; i++)
                {
                    if (spans[i].Width == 0)
                        continue;
                    Rectangle cell = new Rectangle(spans[i].X, r.Top, spans[i].Width, r.Height);
                    GridListItemValue value = values == null ? null : values[columns[i].DataID];
                    // The group's alternate font is used only by columns that ask for it and only
                    // when the group has one.
                    Font cellfont = columns[i].UseAlternateFont && row.Group.AlternateRTFFont != null ? row.Group.AlternateRTFFont : font;
                    if (value != null)
                        PaintValue(g, row, value, columns[i].DisplayType, columns[i], Rectangle.Inflate(cell, -4, 0), cellfont);
                    else if (firstempty && columns[i].FirstRowNullText.Length > 0)
                        TextRenderer.DrawText(g, columns[i].FirstRowNullText, font, Rectangle.Inflate(cell, -4, 0), SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                    // The column's right grid line is drawn even when the cell has no value.
                    using (Pen pen = new Pen(appearance.GridLineColor))
                        g.DrawLine(pen, cell.Right - 1, r.Top, cell.Right - 1, r.Bottom);
                }
            }
            using (Pen pen = new Pen(appearance.GridLineColor))
                g.DrawLine(pen, r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);
        }

        private bool IsFirstEmptyRow(GridListRow row)
        {
            int i = rows.IndexOf(row);
            // True for the very first row or when the row before has an item; IndexOf makes this a
            // linear search for each row painted.
            return i == 0 || ((GridListRow)rows[i - 1]).Item != null;
        }

        /// <summary>Draws the locks: a bar to the top edge for Above, to the bottom edge for Below.</summary>
        private static void PaintLinks(Graphics g, GridListItemLinkType link, Rectangle r)
        {
            // Above and Below are flags tested separately, so a value with both draws one bar
            // through the whole height.
            if (link == GridListItemLinkType.None)
                return;
            int x = r.Left + r.Width / 2;
            int mid = r.Top + r.Height / 2;
            using (Pen pen = new Pen(Color.FromArgb(102, 128, 172), 2))
            {
                if ((link & GridListItemLinkType.Above) != 0)
                    g.DrawLine(pen, x, r.Top, x, mid);
                if ((link & GridListItemLinkType.Below) != 0)
                    g.DrawLine(pen, x, mid, x, r.Bottom);
                // Every linked item gets the small circle, with bars joining it to linked
                // neighbours.
                g.DrawEllipse(pen, x - 3, mid - 3, 6, 6);
            }
        }

        private void PaintValue(Graphics g, GridListRow row, GridListItemValue value, GridListItemDisplayType type, GridListColumn column, Rectangle cell, Font font)
        {
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
            if (column != null && column.CenterText)
                flags |= TextFormatFlags.HorizontalCenter;
            // Read-only values are greyed only inside columns; values with no column use the
            // normal colour.
            Color fore = value.Editable || column == null ? ForeColor : SystemColors.GrayText;
            if (IsCheck(type))
            {
                Rectangle box = CheckBounds(cell);
                // A null value draws as unchecked.
                ButtonState state = ButtonState.Flat | (Convert.ToBoolean(value.Value ?? false) ? ButtonState.Checked : ButtonState.Normal);
                if (!value.Editable)
                    state |= ButtonState.Inactive;
                ControlPaint.DrawCheckBox(g, box, state);
            }
            else if (type == GridListItemDisplayType.Image)
            {
                // Without a custom size the image is a square 6 pixels shorter than the cell.
                Size size = column != null && !column.CustomImageSize.IsEmpty ? column.CustomImageSize : new Size(cell.Height - 6, cell.Height - 6);
                Rectangle pic = new Rectangle(cell.Left, cell.Top + (cell.Height - size.Height) / 2, size.Width, size.Height);
                Image image = value.Image;
                if (image != null)
                    g.DrawImage(image, pic);
                if (column != null && column.DrawImageBorder)
                    g.DrawRectangle(SystemPens.ControlDark, pic);
                Rectangle text = new Rectangle(pic.Right + 6, cell.Top + 2, cell.Right - pic.Right - 6, cell.Height - 4);
                if (value.Heading.Length > 0)
                {
                    using (Font bold = new Font(font, FontStyle.Bold))
                        TextRenderer.DrawText(g, value.Heading, bold, new Rectangle(text.Left, text.Top, text.Width, bold.Height), fore, TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                    // The rest of the text moves down one line height plus 2, measured with the
                    // regular font.
                    text = new Rectangle(text.Left, text.Top + font.Height + 2, text.Width, text.Height - font.Height - 2);
                }
                TextRenderer.DrawText(g, DisplayText(value), font, text, fore, TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
            else if (type == GridListItemDisplayType.BulletedList)
            {
                PaintLinkedText(g, row, value, cell, font);
            }
            else
            {
                if (column != null && column.HasButton)
                {
                    Rectangle button = ButtonBounds(cell);
                    ControlPaint.DrawButton(g, button, ButtonState.Flat);
                    TextRenderer.DrawText(g, "...", font, button, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                    // The button's width plus 2 pixels is taken from the text area so the text
                    // does not run under it.
                    cell.Width -= ButtonWidth + 2;
                }
                // Rows taller than two lines of text wrap instead of cutting text off with an
                // ellipsis.
                if (rowheight > font.Height * 2)
                    flags = (flags & ~TextFormatFlags.EndEllipsis) | TextFormatFlags.WordBreak;
                TextRenderer.DrawText(g, DisplayText(value), font, cell, fore, flags);
            }
        }

        /// <summary>Draws text whose &lt;l&gt;parts&lt;/l&gt; are links, recording where each link is.</summary>
        private void PaintLinkedText(Graphics g, GridListRow row, GridListItemValue value, Rectangle cell, Font font)
        {
            string text = Convert.ToString(value.Value);
            string[] ids = value.HyperlinkIDs ?? new string[0];
            int x = cell.Left;
            int linkindex = 0;
            TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter;
            using (Font underline = new Font(font, FontStyle.Underline))
            {
                int pos = 0;
                // Drawing stops once x passes the right edge, so links beyond it get no area and
                // are not clickable.
                while (pos < text.Length && x < cell.Right)
                {
                    int open = text.IndexOf("<l>", pos, StringComparison.Ordinal);
                    // A part is a link only when "<l>" begins exactly at pos; otherwise plain text
                    // runs up to the next tag. "see <l>Intro</l> now" gives "see ", the link
                    // "Intro", then " now".
                    bool islink = open == pos;
                    string part;
                    if (islink)
                    {
                        int close = text.IndexOf("</l>", pos, StringComparison.Ordinal);
                        // An unclosed tag makes the rest of the text one link.
                        if (close < 0)
                            close = text.Length;
                        part = text.Substring(pos + 3, close - pos - 3);
                        // Skips the 4 characters of "</l>" and never passes the end.
                        pos = Math.Min(text.Length, close + 4);
                    }
                    else
                    {
                        int end = open < 0 ? text.Length : open;
                        part = text.Substring(pos, end - pos);
                        pos = end;
                    }
                    Font f = islink ? underline : font;
                    Size size = TextRenderer.MeasureText(g, part, f, cell.Size, flags);
                    // Measured against a mark so that trailing spaces count too.
                    size.Width = TextRenderer.MeasureText(g, part + "|", f, cell.Size, flags).Width - TextRenderer.MeasureText(g, "|", f, cell.Size, flags).Width;
                    // The last part is cut off at the cell's right edge.
                    Rectangle area = new Rectangle(x, cell.Top, Math.Min(size.Width, cell.Right - x), cell.Height);
                    TextRenderer.DrawText(g, part, f, area, islink ? Color.Blue : ForeColor, flags);
                    if (islink)
                    {
                        GridListLinkArea link = new GridListLinkArea();
                        // The clickable area takes the text's own height, centred in the cell, not
                        // the full row height.
                        link.Bounds = new Rectangle(area.Left, area.Top + (area.Height - size.Height) / 2, area.Width, size.Height);
                        // IDs are matched to links in order; a link with no ID uses its trimmed
                        // text.
                        link.ID = linkindex < ids.Length ? ids[linkindex] : part.Trim();
                        link.Value = value;
                        row.Links.Add(link);
                        linkindex++;
                    }
                    x += size.Width;
                }
            }
        }

        private static Rectangle CheckBounds(Rectangle cell)
        {
            // A 13-pixel box centred in the cell.
            return new Rectangle(cell.Left + (cell.Width - 13) / 2, cell.Top + (cell.Height - 13) / 2, 13, 13);
        }

        private static Rectangle ButtonBounds(Rectangle cell)
        {
            // A button 16 pixels high at the cell's right edge, centred vertically.
            return new Rectangle(cell.Right - ButtonWidth, cell.Top + (cell.Height - 16) / 2, ButtonWidth, 16);
        }

        #endregion
    }
}
