/*
 * Lists installed font families that have a regular style, as a drop-down list. SelectedFont
 * builds one cached Font for the chosen family at the control's point size and replaces it when
 * the selection changes. Each item is drawn in its own family at two points larger, falling back
 * to the control font. The cached font is owned by the control and is disposed with it.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Drop-down list of the installed font family names, each drawn in its own face.
    /// </summary>
    public class FontComboBox : ComboBox
    {
        private Font selectedfont;

        public FontComboBox()
        {
            // DropDownList lets the user pick only listed families, so SelectedItem is always one
            // of the names or null.
            DropDownStyle = ComboBoxStyle.DropDownList;
            using (InstalledFontCollection fonts = new InstalledFontCollection())
            {
                foreach (FontFamily family in fonts.Families)
                {
                    // Families without a regular style are left out, because SelectedFont and the
                    // item drawing both create regular fonts from the name.
                    if (family.IsStyleAvailable(FontStyle.Regular))
                        Items.Add(family.Name);
                }
            }
        }

        /// <summary>A regular font of the selected family at the control's size, or null.</summary>
        public Font SelectedFont
        {
            get
            {
                string name = SelectedItem as string;
                if (name == null)
                    return null;
                // The cached font is rebuilt only when the family changes. The old one is
                // disposed, so callers must not keep a returned font past a change of selection.
                if (selectedfont == null || selectedfont.Name != name)
                {
                    if (selectedfont != null)
                        selectedfont.Dispose();
                    selectedfont = new Font(name, Font.SizeInPoints);
                }
                return selectedfont;
            }
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            // Items get 6 pixels of room above the control font's height.
            e.ItemHeight = Font.Height + 6;
            base.OnMeasureItem(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                // Drawing is done only for a real item; for index -1 only the background and focus
                // rectangle are drawn.
                string name = (string)Items[e.Index];
                Font font = null;
                try
                {
                    // Drawn two points larger than the control font. A family whose font cannot be
                    // created throws ArgumentException, and that item falls back to the control's
                    // font.
                    font = new Font(name, Font.SizeInPoints + 2);
                }
                catch (ArgumentException)
                {
                }
                // NoPrefix shows an '&' in a family name literally instead of as a mnemonic
                // underline.
                TextRenderer.DrawText(e.Graphics, name, font ?? Font, e.Bounds, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
                if (font != null)
                    font.Dispose();
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }

        protected override void Dispose(bool disposing)
        {
            // Only the cached SelectedFont is owned here; the per-item fonts are disposed right
            // after drawing.
            if (disposing && selectedfont != null)
            {
                selectedfont.Dispose();
                selectedfont = null;
            }
            base.Dispose(disposing);
        }
    }
}
