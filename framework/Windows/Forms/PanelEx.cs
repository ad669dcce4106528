using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Double-buffered panel; with AllowHitTest off, mouse clicks pass through to the parent.
    /// </summary>
    public class PanelEx : Panel
    {
        private const int WM_NCHITTEST = 0x84;
        private const int HTTRANSPARENT = -1;
        private bool allowhittest = true;

        public PanelEx()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>False lets mouse hits fall through the panel to the control beneath.</summary>
        public bool AllowHitTest
        {
            get { return allowhittest; }
            set { allowhittest = value; }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_NCHITTEST && !allowhittest)
                m.Result = (System.IntPtr)HTTRANSPARENT;
        }
    }
}
