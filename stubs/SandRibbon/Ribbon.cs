// Stands in for Divelements.SandRibbon (a commercial ribbon control library that no package
// registry serves): a small ribbon built on Windows Forms controls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Divelements.SandRibbon
{
    /// <summary>
    /// The ribbon: a strip with the application menu button and the tab captions, over the
    /// chunks of the selected tab. Double-clicking a caption minimizes or restores the ribbon.
    /// </summary>
    public class Ribbon : Control
    {
        private const int HeaderHeight = 24, BodyHeight = 96, AppButtonWidth = 54;
        private RibbonPage selectedTab;
        private bool minimized;

        public Ribbon()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            Dock = DockStyle.Top;
            Height = HeaderHeight + BodyHeight;
            BackColor = Color.FromArgb(223, 233, 245);
            ApplicationMenu = new ApplicationMenu();
        }

        public ApplicationMenu ApplicationMenu { get; set; }

        /// <summary>The tabs (ribbon pages) in caption order.</summary>
        public ControlCollection Tabs
        {
            get { return Controls; }
        }

        public RibbonPage SelectedTab
        {
            get { return selectedTab; }
            set
            {
                selectedTab = value;
                foreach (Control c in Controls)
                    c.Visible = c == value && !minimized;
                Invalidate();
            }
        }

        public bool Minimized
        {
            get { return minimized; }
            set
            {
                minimized = value;
                Height = HeaderHeight + (value ? 0 : BodyHeight);
                SelectedTab = selectedTab;
            }
        }

        /// <summary>Selects another tab when the selected one is no longer offered.</summary>
        public void UpdateTabs()
        {
            if (selectedTab == null || !selectedTab.TabVisible || !Controls.Contains(selectedTab))
            {
                RibbonPage first = null;
                foreach (RibbonPage page in Controls)
                    if (page.TabVisible) { first = page; break; }
                SelectedTab = first;
            }
            Invalidate();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            foreach (Control page in Controls)
                page.SetBounds(0, HeaderHeight, Width, BodyHeight);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            UpdateTabs();
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            UpdateTabs();
        }

        private Rectangle CaptionBounds(RibbonPage page, ref int x)
        {
            Rectangle r = new Rectangle(x, 2, TextRenderer.MeasureText(page.Text, Font).Width + 16, HeaderHeight - 2);
            x = r.Right + 2;
            return r;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            using (Brush b = new SolidBrush(Color.FromArgb(43, 87, 154)))
                g.FillRectangle(b, 0, 0, AppButtonWidth, HeaderHeight);
            TextRenderer.DrawText(g, "Menu", Font, new Rectangle(0, 0, AppButtonWidth, HeaderHeight), Color.White,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            int x = AppButtonWidth + 4;
            foreach (RibbonPage page in Controls)
            {
                if (!page.TabVisible) continue;
                Rectangle r = CaptionBounds(page, ref x);
                if (page == selectedTab && !minimized)
                {
                    g.FillRectangle(SystemBrushes.Window, r);
                    g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height);
                }
                TextRenderer.DrawText(g, page.Text, Font, r, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.HidePrefix);
            }
            g.DrawLine(SystemPens.ControlDark, 0, Height - 1, Width, Height - 1);
        }

        private RibbonPage PageAt(Point p)
        {
            int x = AppButtonWidth + 4;
            foreach (RibbonPage page in Controls)
                if (page.TabVisible && CaptionBounds(page, ref x).Contains(p))
                    return page;
            return null;
        }

        /// <summary>The application menu goes with the ribbon; its buttons dispose their popups.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) ApplicationMenu.Dispose();
            base.Dispose(disposing);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            if (e.X < AppButtonWidth && e.Y < HeaderHeight)
            {
                ApplicationMenu.Show(this, new Point(0, HeaderHeight));
                return;
            }
            RibbonPage page = PageAt(e.Location);
            if (page == null) return;
            if (e.Clicks > 1) Minimized = !minimized;
            else SelectedTab = page;
        }
    }
}
