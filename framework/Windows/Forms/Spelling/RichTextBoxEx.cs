using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Zaldaren.Windows.Forms.Spelling
{
    /// <summary>
    /// Formatted text box: RTF in and out, font colour, size and underline of the selection,
    /// hyperlinks, and a context menu whose hyperlink entries raise the OnXxxHyperLink events.
    /// Unless IsRichText, pasting brings in plain text only; left empty, it takes DefaultText back.
    /// </summary>
    public class RichTextBoxEx : TextBoxEx, IRtfEditor
    {
        public event EventHandler OnAddHyperLink;
        public event EventHandler OnEditHyperLink;
        public event EventHandler OnCopyHyperLink;
        public event EventHandler OnOpenHyperLink;
        public event EventHandler OnRemoveHyperLink;

        private string defaulttext = string.Empty;
        private Color hyperlinkcolor = Color.Blue;
        private bool isrichtext = true;

        public RichTextBoxEx()
        {
            ContextMenu menu = new ContextMenu();
            menu.MenuItems.Add("Cu&t", delegate { Cut(); });
            menu.MenuItems.Add("&Copy", delegate { Copy(); });
            menu.MenuItems.Add("&Paste", delegate { Paste(); });
            menu.MenuItems.Add("-");
            menu.MenuItems.Add("&Add Hyperlink...", delegate { Raise(OnAddHyperLink); });
            menu.MenuItems.Add("&Edit Hyperlink...", delegate { Raise(OnEditHyperLink); });
            menu.MenuItems.Add("C&opy Hyperlink", delegate { Raise(OnCopyHyperLink); });
            menu.MenuItems.Add("&Open Hyperlink", delegate { Raise(OnOpenHyperLink); });
            menu.MenuItems.Add("&Remove Hyperlink", delegate { Raise(OnRemoveHyperLink); });
            menu.Popup += delegate
            {
                bool links = OnAddHyperLink != null;
                for (int i = 3; i < menu.MenuItems.Count; i++)
                    menu.MenuItems[i].Visible = links;
            };
            ContextMenu = menu;
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The text as RTF. Setting it raises TextChanged, which Mono's text box does not. Mono's box
        /// reads the \par closing the last paragraph as one more, empty paragraph (Windows reads none),
        /// so that \par is left out and a text set and read again keeps its paragraphs.
        /// </summary>
        public new string Rtf
        {
            get { return base.Rtf; }
            set
            {
                base.Rtf = value != null ? Regex.Replace(value, @"\\par ?(?=[\s}\0]*$)", string.Empty) : value;
                OnTextChanged(EventArgs.Empty);
            }
        }

        /// <summary>The text as RTF; setting plain text (not starting "{\rtf") sets it as text.</summary>
        public string RtfText
        {
            get { return Rtf; }
            set
            {
                if (value != null && value.StartsWith(@"{\rtf"))
                    Rtf = value;
                else
                    Text = value ?? string.Empty;
            }
        }

        public Color SelectionFontColor
        {
            get { return SelectionColor; }
            set { SelectionColor = value; }
        }

        public string SelectionFontName
        {
            get { return SelectionFont != null ? SelectionFont.Name : Font.Name; }
            set { ChangeSelectionFont(delegate(Font f) { return new Font(value, f.SizeInPoints, f.Style); }); }
        }

        public float SelectionFontSizeInPoints
        {
            get { return SelectionFont != null ? SelectionFont.SizeInPoints : Font.SizeInPoints; }
            set { ChangeSelectionFont(delegate(Font f) { return new Font(f.FontFamily, value, f.Style); }); }
        }

        public bool SelectionUnderlined
        {
            get { return SelectionFont != null && SelectionFont.Underline; }
            set { ChangeSelectionFont(delegate(Font f) { return new Font(f, value ? f.Style | FontStyle.Underline : f.Style & ~FontStyle.Underline); }); }
        }

        /// <summary>
        /// Applies a change to the font of each run of the selection, so runs keep their other
        /// attributes.
        /// </summary>
        private void ChangeSelectionFont(Func<Font, Font> change)
        {
            int start = SelectionStart;
            int length = SelectionLength;
            if (SelectionFont != null || length == 0)
            {
                SelectionFont = change(SelectionFont ?? Font);
                return;
            }
            for (int i = start; i < start + length; i++)
            {
                Select(i, 1);
                Font f = SelectionFont ?? Font;
                SelectionFont = change(f);
            }
            Select(start, length);
        }

        private const int WM_SETREDRAW = 0x000B;
        private int freezecount;

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        private static bool NativeRedraw
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT && Type.GetType("Mono.Runtime") == null; }
        }

        /// <summary>Stops repainting until the matching Unfreeze, so several changes show at once.</summary>
        public void Freeze()
        {
            if (freezecount++ == 0 && IsHandleCreated && NativeRedraw)
                SendMessage(Handle, WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
        }

        public void Unfreeze()
        {
            if (freezecount == 0 || --freezecount > 0)
                return;
            if (IsHandleCreated && NativeRedraw)
                SendMessage(Handle, WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
            Invalidate();
        }

        /// <summary>
        /// Marks text at position as hyperlink id (coloured and underlined) and replaces it with
        /// text when it differs. length is the length to replace, and on return that of the
        /// link's text.
        /// </summary>
        public void SetHyperlink(int id, string text, string link, int position, ref int length, Color color)
        {
            Select(position, length);
            if (SelectedText != text)
                SelectedText = text;
            length = text.Length;
            Select(position, length);
            SelectionColor = color;
            SelectionUnderlined = true;
            Select(position + length, 0);
        }

        /// <summary>Text put back when the box is left empty.</summary>
        public string DefaultText
        {
            get { return defaulttext; }
            set { defaulttext = value ?? string.Empty; }
        }

        /// <summary>Colour that hyperlinks in the text are drawn in.</summary>
        public Color HyperLinkColor
        {
            get { return hyperlinkcolor; }
            set { hyperlinkcolor = value; }
        }

        /// <summary>False makes pasting drop formatting.</summary>
        public bool IsRichText
        {
            get { return isrichtext; }
            set { isrichtext = value; }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (!isrichtext && (keyData == (Keys.Control | Keys.V) || keyData == (Keys.Shift | Keys.Insert)))
            {
                if (Clipboard.ContainsText())
                    SelectedText = Clipboard.GetText();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnLeave(EventArgs e)
        {
            if (TextLength == 0 && defaulttext.Length > 0)
                Text = defaulttext;
            base.OnLeave(e);
        }
    }
}
