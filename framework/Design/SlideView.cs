using System.Windows.Forms;

namespace Zaldaren.Design
{
    /// <summary>
    /// The view that shows one slide for editing (the Slide view of a main form).
    /// </summary>
    public class SlideView : Panel
    {
        private Slide slide;
        private bool supportsMasterTimeline = true;
        private bool showLayouts = true;

        public SlideView()
        {
            Dock = DockStyle.Fill;
        }

        /// <summary>The slide shown.</summary>
        public Slide Slide
        {
            get { return slide; }
            set
            {
                slide = value;
                Invalidate();
            }
        }

        /// <summary>Whether the view offers the master slide's timeline.</summary>
        public bool SupportsMasterTimeline
        {
            get { return supportsMasterTimeline; }
            set { supportsMasterTimeline = value; }
        }

        /// <summary>Whether the view offers the slide layouts.</summary>
        public bool ShowLayouts
        {
            get { return showLayouts; }
            set { showLayouts = value; }
        }

        /// <summary>Ends any edit in progress in the view, keeping it.</summary>
        public void Commit()
        {
            Commit(true);
        }

        /// <summary>Ends any edit in progress; validate keeps it only when the edit is valid.</summary>
        public void Commit(bool validate)
        {
            Form form = FindForm();
            if (validate && form != null)
                form.Validate();
            if (ContainsFocus && Parent != null)
                Parent.Focus();
        }
    }
}
