// Stands in for Divelements.SandRibbon (a commercial ribbon control library that no package
// registry serves): a small ribbon built on Windows Forms controls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Divelements.SandRibbon
{
    /// <summary>
    /// A ribbon combo box: shows its caption (the Text) and the selected item's text and drops
    /// down a list of gallery buttons; clicking one selects it.
    /// </summary>
    public class ComboBox : WidgetBase
    {
        private readonly ToolStripDropDown dropDown = new ToolStripDropDown();
        private readonly FlowLayoutPanel list = new FlowLayoutPanel();
        private readonly ToolStripControlHost host;
        private WidgetBase selectedItem;
        private Size displaySize = new Size(100, 22);

        public ComboBox()
        {
            list.FlowDirection = FlowDirection.TopDown;
            list.WrapContents = false;
            list.AutoScroll = true;
            list.BackColor = SystemColors.Window;
            list.Tag = this;
            host = new ToolStripControlHost(list) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, ControlAlign = ContentAlignment.TopLeft };
            dropDown.Padding = Padding.Empty;
            dropDown.Items.Add(host);
            DropDownSize = new Size(100, 200);
        }

        public event EventHandler SelectedItemChanged;

        public Control.ControlCollection Items
        {
            get { return list.Controls; }
        }

        public WidgetBase SelectedItem
        {
            get { return selectedItem; }
            set
            {
                if (selectedItem == value) return;
                selectedItem = value;
                Invalidate();
                OnSelectedItemChanged(EventArgs.Empty);
            }
        }

        /// <summary>Size of the box on the ribbon.</summary>
        public Size DisplaySize
        {
            get { return displaySize; }
            set { displaySize = value; Relayout(); }
        }

        /// <summary>Size of the drop-down list.</summary>
        public Size DropDownSize
        {
            get { return host.Size; }
            set { host.Size = value; list.Size = value; }
        }

        /// <summary>When true the items take the whole width of the drop-down.</summary>
        public bool Stretch { get; set; }

        protected virtual void OnSelectedItemChanged(EventArgs e)
        {
            if (SelectedItemChanged != null) SelectedItemChanged(this, e);
        }

        /// <summary>Width of the caption before the box.</summary>
        private int CaptionWidth
        {
            get { return Text.Length == 0 ? 0 : TextRenderer.MeasureText(Text, Font).Width; }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            return new Size(CaptionWidth + displaySize.Width, displaySize.Height);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || !Enabled || e.X < CaptionWidth) return;
            int width = DropDownSize.Width - SystemInformation.VerticalScrollBarWidth;
            // The drop-down is as wide as its widest item at least.
            foreach (Control c in list.Controls) width = Math.Max(width, c.GetPreferredSize(Size.Empty).Width);
            DropDownSize = new Size(width + SystemInformation.VerticalScrollBarWidth, DropDownSize.Height);
            foreach (Control c in list.Controls)
                if (Stretch) { c.AutoSize = false; c.Size = new Size(width, c.GetPreferredSize(Size.Empty).Height); }
            Button.ShowDropDown(dropDown, this, new Point(CaptionWidth, Height));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int caption = CaptionWidth;
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(0, 0, caption, Height),
                Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.HidePrefix);
            Rectangle r = new Rectangle(caption, 0, Width - caption - 1, Height - 1);
            e.Graphics.FillRectangle(Enabled ? SystemBrushes.Window : SystemBrushes.Control, r);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
            Rectangle t = new Rectangle(caption + 3, 0, r.Width - 17, Height);
            TextRenderer.DrawText(e.Graphics, selectedItem == null ? string.Empty : selectedItem.Text, Font, t,
                Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.HidePrefix);
            int x = Width - 12, y = Height / 2 - 1;
            e.Graphics.FillPolygon(Enabled ? Brushes.Black : SystemBrushes.GrayText,
                new[] { new Point(x, y), new Point(x + 7, y), new Point(x + 3, y + 4) });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) dropDown.Dispose();
            base.Dispose(disposing);
        }
    }
}
