using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Control that paints a picture built from layers (the slide canvas derives from it).
    /// Between BeginUpdate and EndUpdate it does not repaint; EndUpdate repaints once.
    /// </summary>
    public class LayeredImage : Control
    {
        private int updatecount;

        public LayeredImage()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public void BeginUpdate()
        {
            updatecount++;
        }

        public void EndUpdate()
        {
            if (updatecount > 0 && --updatecount == 0)
                Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (updatecount == 0)
                base.OnPaint(e);
        }
    }
}
