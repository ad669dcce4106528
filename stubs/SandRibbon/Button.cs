// Stands in for Divelements.SandRibbon (a commercial ribbon control library that no package
// registry serves): a small ribbon built on Windows Forms controls.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Divelements.SandRibbon
{
    /// <summary>
    /// A clickable ribbon or menu button. With a popup it opens the popup below itself instead
    /// of raising Click; a click closes the popup or drop-down the button sits in.
    /// </summary>
    public class Button : WidgetBase
    {
        /// <summary>Popup opened by the button, or null.</summary>
        public Popup Popup { get; set; }

        /// <summary>In a menu, a change of group name starts a new group under a separator line.</summary>
        public string GroupName { get; set; }

        public Button()
        {
            // The click is raised by OnMouseUp alone (a popup button opens its popup instead).
            SetStyle(ControlStyles.StandardClick, false);
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            Size s = base.GetPreferredSize(proposedSize);
            return Popup == null ? s : new Size(s.Width + 8, s.Height);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Popup != null)
            {
                int x = Width - 8, y = Height - 8;
                e.Graphics.FillPolygon(Enabled ? Brushes.Black : SystemBrushes.GrayText,
                    new[] { new Point(x, y), new Point(x + 5, y), new Point(x + 2, y + 3) });
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left && ClientRectangle.Contains(e.Location) && Enabled)
                PerformClick();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Popup != null) Popup.Dispose();
            base.Dispose(disposing);
        }

        public void PerformClick()
        {
            if (Popup != null)
            {
                Popup.Show(this, new Point(0, Height));
                return;
            }
            CloseOwningDropDown(this);
            OnClick(EventArgs.Empty);
        }

        /// <summary>Closes a drop-down as a click on one of its own menu items does; unlike Close it
        /// gives Mono's keyboard back (Close leaves Mono's keyboard capture on the closed drop-down).</summary>
        private static readonly MethodInfo dismiss = typeof(ToolStrip).GetMethod("Dismiss",
            BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(ToolStripDropDownCloseReason) }, null);

        private static ToolStripDropDown shown, closedByClick;
        private static Form shownForm;

        /// <summary>
        /// Shows a popup's or combo box's drop-down at a point of the owner control, closing the one
        /// shown before; Escape, a click outside it or its window hiding closes it.
        /// </summary>
        internal static void ShowDropDown(ToolStripDropDown dropDown, Control owner, Point location)
        {
            // The click on its own button or box that closed it leaves it closed.
            if (dropDown == closedByClick) { closedByClick = null; return; }
            if (shown == null) Application.AddMessageFilter(new DropDownCloser());
            else dismiss.Invoke(shown, new object[] { ToolStripDropDownCloseReason.AppClicked });
            shown = dropDown;
            // Mono leaves a drop-down open when its window hides, and Show then does nothing.
            shownForm = owner.FindForm();
            shownForm.VisibleChanged -= FormVisibleChanged;
            shownForm.VisibleChanged += FormVisibleChanged;
            dropDown.Show(owner, location);
        }

        private static void FormVisibleChanged(object sender, EventArgs e)
        {
            if (sender == shownForm && shown.Visible)
                dismiss.Invoke(shown, new object[] { ToolStripDropDownCloseReason.ItemClicked });
        }

        /// <summary>Closes the drop-down shown last on Escape or on a click outside it, in a loop of
        /// Application.DoEvents too (the editor shown again from its own menu while still open runs
        /// in one).</summary>
        private class DropDownCloser : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                // WM_KEYDOWN; WM_LBUTTONDOWN, WM_RBUTTONDOWN, WM_MBUTTONDOWN.
                bool escape = m.Msg == 0x100 && (Keys)(int)m.WParam == Keys.Escape;
                bool down = m.Msg == 0x201 || m.Msg == 0x204 || m.Msg == 0x207;
                bool click = down && !shown.Bounds.Contains(Control.MousePosition);
                if (down) closedByClick = click && shown.Visible ? shown : null;
                if (!shown.Visible || !escape && !click) return false;
                dismiss.Invoke(shown, new object[] { ToolStripDropDownCloseReason.AppClicked });
                return escape;
            }
        }

        /// <summary>Closes the popup or drop-down that holds the control, if any.</summary>
        public static void CloseOwningDropDown(Control control)
        {
            for (Control c = control.Parent; c != null; c = c.Parent)
            {
                ToolStripDropDown d = c as ToolStripDropDown;
                if (d != null) { dismiss.Invoke(d, new object[] { ToolStripDropDownCloseReason.ItemClicked }); return; }
            }
        }
    }
}
