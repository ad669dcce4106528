// Stands in for Divelements.SandRibbon (a commercial ribbon control library that no package
// registry serves): a small ribbon built on Windows Forms controls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Divelements.SandRibbon
{
    /// <summary>How a popup appears or disappears.</summary>
    public enum PopupAnimation
    {
        Fade
    }

    /// <summary>Data of the BeforePopup event; setting Cancel keeps the popup closed.</summary>
    public class BeforePopupEventArgs : CancelEventArgs
    {
    }

    /// <summary>
    /// A drop-down window that lists widgets (headings, menus, galleries) one under another.
    /// </summary>
    public class Popup : Component
    {
        private readonly ToolStripDropDown dropDown = new ToolStripDropDown();
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel();
        private readonly ToolStripControlHost host;

        public Popup()
        {
            panel.FlowDirection = FlowDirection.TopDown;
            panel.WrapContents = false;
            panel.AutoSize = true;
            panel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panel.BackColor = SystemColors.Window;
            dropDown.Padding = Padding.Empty;
            panel.Font = SystemFonts.MenuFont;
            host = new ToolStripControlHost(panel) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, ControlAlign = ContentAlignment.TopLeft };
            dropDown.Items.Add(host);
        }

        public event EventHandler<BeforePopupEventArgs> BeforePopup;

        public Control.ControlCollection Items
        {
            get { return panel.Controls; }
        }

        public PopupAnimation HideAnimation { get; set; }

        /// <summary>Opens the popup at a point of the owner control unless BeforePopup cancels.</summary>
        public void Show(Control owner, Point location)
        {
            BeforePopupEventArgs e = new BeforePopupEventArgs();
            OnBeforePopup(e);
            if (e.Cancel) return;
            panel.PerformLayout();
            // The host takes the size of the items as they are now.
            host.Size = panel.PreferredSize;
            Button.ShowDropDown(dropDown, owner, location);
        }

        protected virtual void OnBeforePopup(BeforePopupEventArgs e)
        {
            if (BeforePopup != null) BeforePopup(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) dropDown.Dispose();
            base.Dispose(disposing);
        }
    }
}
