/*
 * Keeps a set of formatting controls in step with a bound RichTextBoxEx, in both directions. When
 * the box's selection changes, OnSelectionChanged copies its font, style and bullet state into the
 * controls. It sets the updating flag while doing so, which makes the handlers that write back to
 * the box return early. When the user changes a control, ApplyStyle, ApplyFont, the bullets
 * handler or the colour dialog writes the new format to the box's selection. The layout properties
 * place the controls again through LayoutButtons, and WndProc can let mouse hits on the bar fall
 * through to the window underneath.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zaldaren.Windows.Forms.Spelling;

namespace Zaldaren.Design.UI.Decision
{
    /// <summary>
    /// A small formatting bar for a rich text box: font, size, bold, italic, underline, colour and
    /// (optionally) bullets, applied to the selection of the box it is bound to.
    /// </summary>
    public class FormattingControlEx : UserControl
    {
        /// <summary>
        /// Null while no box is bound; every handler checks it before touching the box.
        /// </summary>
        private RichTextBoxEx richTextBox;
        private ComboBox fontName = new ComboBox();
        private ComboBox fontSize = new ComboBox();
        private CheckBox bold = new CheckBox();
        private CheckBox italic = new CheckBox();
        private CheckBox underline = new CheckBox();
        private CheckBox bullets = new CheckBox();
        private Button color = new Button();
        private bool oneLineLayout;
        private bool hideFontSelector;
        private bool allowBulletsAndNumbering;
        private bool allowHitTest = true;
        private bool canHide;
        /// <summary>
        /// True while OnSelectionChanged sets the controls from the box, so their change events do
        /// not apply formatting back to the selection.
        /// </summary>
        private bool updating;

        public FormattingControlEx()
        {
            fontName.DropDownStyle = ComboBoxStyle.DropDownList;
            fontName.Width = 130;
            // Lists every installed font family by name, which lets OnSelectionChanged select the
            // selection's font by its name.
            foreach (FontFamily family in FontFamily.Families)
                fontName.Items.Add(family.Name);
            fontSize.Width = 45;
            // Only these sizes are listed, but ApplyFont reads fontSize.Text, so a typed size such
            // as 13 also works.
            foreach (int size in new int[] { 8, 9, 10, 11, 12, 14, 16, 18, 20, 24, 28, 36, 48, 72 })
                fontSize.Items.Add(size.ToString());
            InitButton(bold, "B", FontStyle.Bold);
            InitButton(italic, "I", FontStyle.Italic);
            InitButton(underline, "U", FontStyle.Underline);
            // With Regular, InitButton attaches no style handler; the bullets button gets its own
            // handler below.
            InitButton(bullets, "•", FontStyle.Regular);
            color.Text = "A";
            color.Size = new Size(24, 22);
            color.FlatStyle = FlatStyle.Flat;
            fontName.SelectedIndexChanged += delegate { ApplyFont(); };
            fontSize.SelectedIndexChanged += delegate { ApplyFont(); };
            // Leave applies a size typed into the box, because typing raises no
            // SelectedIndexChanged.
            fontSize.Leave += delegate { ApplyFont(); };
            bullets.CheckedChanged += delegate { if (!updating && richTextBox != null) richTextBox.SelectionBullet = bullets.Checked; };
            color.Click += OnColorClick;
            Controls.AddRange(new Control[] { fontName, fontSize, bold, italic, underline, bullets, color });
            LayoutButtons();
        }

        private void InitButton(CheckBox box, string text, FontStyle style)
        {
            box.Appearance = Appearance.Button;
            box.Text = text;
            box.Size = new Size(24, 22);
            box.TextAlign = ContentAlignment.MiddleCenter;
            box.FlatStyle = FlatStyle.Flat;
            // The delegate captures style and box, so each button toggles only its own style bit.
            if (style != FontStyle.Regular)
                box.CheckedChanged += delegate { ApplyStyle(style, box.Checked); };
        }

        /// <summary>The box whose selection the bar formats; null disconnects it.</summary>
        public RichTextBoxEx RichTextBox
        {
            get { return richTextBox; }
            set
            {
                // Unhooks the old box first, so it no longer drives this bar.
                if (richTextBox != null)
                    richTextBox.SelectionChanged -= OnSelectionChanged;
                richTextBox = value;
                if (richTextBox != null)
                    richTextBox.SelectionChanged += OnSelectionChanged;
                if (canHide)
                    Visible = richTextBox != null;
                // Refreshes the controls from the new box straight away. With null, bold, italic,
                // underline and bullets are unchecked, while the font name and size keep their
                // last values.
                OnSelectionChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>Puts all the controls on one row instead of two.</summary>
        public bool OneLineLayout
        {
            get { return oneLineLayout; }
            set { oneLineLayout = value; LayoutButtons(); }
        }

        /// <summary>Hides the font name and size lists.</summary>
        public bool HideFontSelector
        {
            get { return hideFontSelector; }
            set { hideFontSelector = value; LayoutButtons(); }
        }

        /// <summary>Shows the bullets button.</summary>
        public bool AllowBulletsAndNumbering
        {
            get { return allowBulletsAndNumbering; }
            set { allowBulletsAndNumbering = value; LayoutButtons(); }
        }

        /// <summary>Whether clicks on the bar's own background reach it (when false they are ignored).</summary>
        public bool AllowHitTest
        {
            get { return allowHitTest; }
            set { allowHitTest = value; }
        }

        /// <summary>Whether the bar hides itself while no rich text box is bound to it.</summary>
        public bool CanHide
        {
            get { return canHide; }
            set { canHide = value; }
        }

        private void LayoutButtons()
        {
            fontName.Visible = fontSize.Visible = !hideFontSelector;
            bullets.Visible = allowBulletsAndNumbering;
            int x = 0;
            int y = 0;
            if (!hideFontSelector)
            {
                fontName.Location = new Point(0, 0);
                fontSize.Location = new Point(fontName.Right + 4, 0);
                // With one line, the buttons start to the right of the size list. With two lines,
                // they start on a second row at fontName.Bottom + 4.
                if (oneLineLayout)
                    x = fontSize.Right + 6;
                else
                    y = fontName.Bottom + 4;
            }
            foreach (Control c in new Control[] { bold, italic, underline, bullets, color })
            {
                // A hidden bullets button takes no space, so the colour button moves up next to
                // underline.
                if (!c.Visible && c == bullets)
                    continue;
                c.Location = new Point(x, y);
                // Each control starts 2 pixels to the right of the one before it.
                x = c.Right + 2;
            }
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            updating = true;
            try
            {
                // When SelectionFont is null, the style buttons show unchecked and the font lists
                // keep their last values.
                Font font = richTextBox != null ? richTextBox.SelectionFont : null;
                bold.Checked = font != null && font.Bold;
                italic.Checked = font != null && font.Italic;
                underline.Checked = font != null && font.Underline;
                bullets.Checked = richTextBox != null && richTextBox.SelectionBullet;
                if (font != null)
                {
                    fontName.SelectedItem = font.Name;
                    // The size is shown rounded to whole points. For example, 11.4 shows as 11,
                    // and under Math.Round's round-to-even rule 10.5 shows as 10.
                    fontSize.Text = ((int)Math.Round(font.SizeInPoints)).ToString();
                }
            }
            finally
            {
                updating = false;
            }
        }

        private void ApplyStyle(FontStyle style, bool on)
        {
            // Without a single selection font there is no style to build on, so the click changes
            // nothing in the box.
            if (updating || richTextBox == null || richTextBox.SelectionFont == null)
                return;
            Font font = richTextBox.SelectionFont;
            // Sets or clears only this style's bit; turning Bold on for italic text gives Bold |
            // Italic.
            richTextBox.SelectionFont = new Font(font, on ? font.Style | style : font.Style & ~style);
        }

        private void ApplyFont()
        {
            float size;
            // A size that is empty, not a number, or not positive (such as "abc" or "0") cancels
            // the change.
            if (updating || richTextBox == null || !float.TryParse(fontSize.Text, out size) || size <= 0)
                return;
            Font font = richTextBox.SelectionFont;
            string name = fontName.SelectedItem as string;
            // When no font name is selected, the selection's font name is kept, or the bar's own
            // font name is used if the selection has none.
            if (name == null)
                name = font != null ? font.Name : Font.Name;
            // When the selection has no single font, the new font gets the Regular style.
            richTextBox.SelectionFont = new Font(name, size, font != null ? font.Style : FontStyle.Regular);
        }

        private void OnColorClick(object sender, EventArgs e)
        {
            if (richTextBox == null)
                return;
            using (ColorDialog dialog = new ColorDialog())
            {
                // The dialog starts at the selection's colour, and the chosen colour is applied
                // only on OK.
                dialog.Color = richTextBox.SelectionColor;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    richTextBox.SelectionColor = dialog.Color;
            }
        }

        protected override void WndProc(ref Message m)
        {
            const int WM_NCHITTEST = 0x84;
            const int HTTRANSPARENT = -1;
            // The base handler runs first, so its hit-test result can be replaced afterwards.
            base.WndProc(ref m);
            if (m.Msg == WM_NCHITTEST && !allowHitTest)
                m.Result = (IntPtr)HTTRANSPARENT;
        }
    }
}
