// Stands in for AxShockwaveFlashObjects.AxShockwaveFlash, the ActiveX Flash player (a renderer
// outside the program): a plain control in its place that plays nothing and shows its text.
using System.Drawing;
using System.Windows.Forms;

namespace AxShockwaveFlashObjects
{
    /// <summary>
    /// A plain control in the place of the Flash player; it plays nothing.
    /// </summary>
    public class AxShockwaveFlash : Control
    {
        private string movie = string.Empty;
        private string flashVars = string.Empty;

        /// <summary>The movie (or page) to play.</summary>
        public string Movie
        {
            get { return movie; }
            set { movie = value ?? string.Empty; }
        }

        /// <summary>The movie's variables: name=value pairs joined by &amp;.</summary>
        public string FlashVars
        {
            get { return flashVars; }
            set { flashVars = value ?? string.Empty; }
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.WordBreak);
        }
    }
}
