using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Page that shows a sample picture with an optional link under it. IsValid tells the dialog
    /// whether the page may be accepted.
    /// </summary>
    public class SampleTab : BaseUserControl
    {
        protected PictureBox pictureBoxSample;
        private LinkLabelEx sampleLink;
        private bool isvalid = true;

        /// <summary>Raised when IsValid changes.</summary>
        public event EventHandler IsValidChanged;

        public SampleTab(ITab tab, Image image, string sampleLinkText)
        {
            pictureBoxSample = new PictureBox();
            pictureBoxSample.Image = image;
            pictureBoxSample.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBoxSample.Location = new Point(16, 16);
            pictureBoxSample.Size = image != null ? image.Size : new Size(350, 260);
            sampleLink = new LinkLabelEx();
            sampleLink.Text = sampleLinkText;
            sampleLink.AutoSize = true;
            sampleLink.Location = new Point(16, pictureBoxSample.Bottom + 4);
            sampleLink.Visible = !string.IsNullOrEmpty(sampleLinkText);
            Controls.Add(pictureBoxSample);
            Controls.Add(sampleLink);
        }

        public bool SampleLinkVisible
        {
            get { return sampleLink.Visible; }
            set { sampleLink.Visible = value; }
        }

        /// <summary>False keeps the dialog's OK button disabled.</summary>
        public bool IsValid
        {
            get { return isvalid; }
            set
            {
                if (isvalid != value)
                {
                    isvalid = value;
                    if (IsValidChanged != null)
                        IsValidChanged(this, EventArgs.Empty);
                }
            }
        }
    }
}
