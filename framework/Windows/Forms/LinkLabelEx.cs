using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Link label with an image at its left, the text indented by LeftMargin, that runs a
    /// command when clicked.
    /// </summary>
    public class LinkLabelEx : LinkLabel
    {
        private ICommand command;
        private int leftmargin;

        /// <summary>Command executed on click; its text and image are shown.</summary>
        public ICommand Command
        {
            get { return command; }
            set
            {
                command = value;
                if (command != null)
                {
                    Text = command.Text;
                    Image = command.Image;
                }
            }
        }

        /// <summary>Space in pixels left of the text, where the image is drawn.</summary>
        public int LeftMargin
        {
            get { return leftmargin; }
            set
            {
                leftmargin = value;
                Padding = new Padding(value, Padding.Top, Padding.Right, Padding.Bottom);
            }
        }

        public LinkLabelEx()
        {
            ImageAlign = ContentAlignment.MiddleLeft;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (command != null && Enabled)
                command.Execute();
        }
    }
}
