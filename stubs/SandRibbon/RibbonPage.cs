// Stands in for Divelements.SandRibbon (a commercial ribbon control library that no package
// registry serves): a small ribbon built on Windows Forms controls.
using System.Windows.Forms;

namespace Divelements.SandRibbon
{
    /// <summary>
    /// One tab of the ribbon: its caption in the tab strip and the chunks shown while it is
    /// selected.
    /// </summary>
    public class RibbonPage : FlowLayoutPanel
    {
        private bool tabVisible = true;

        public RibbonPage()
        {
            WrapContents = false;
            Visible = false;
        }

        public ControlCollection Chunks
        {
            get { return Controls; }
        }

        /// <summary>Whether the tab is offered in the tab strip.</summary>
        public bool TabVisible
        {
            get { return tabVisible; }
            set
            {
                if (tabVisible == value) return;
                tabVisible = value;
                Ribbon ribbon = Parent as Ribbon;
                if (ribbon != null) ribbon.UpdateTabs();
            }
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            if (Parent != null) Parent.Invalidate();
        }
    }
}
