// Stands in for Divelements.SandRibbon (a commercial ribbon control library that no package
// registry serves): a small ribbon built on Windows Forms controls.
using System;

namespace Divelements.SandRibbon
{
    /// <summary>
    /// An item of a gallery or of a combo box's drop-down; a click makes it the selected item
    /// of the combo box that lists it.
    /// </summary>
    public class GalleryButton : Button
    {
        public GalleryButton()
        {
            Padding = new WidgetEdges(2, 2, 2, 2);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ComboBox owner = Parent == null ? null : Parent.Tag as ComboBox;
            if (owner != null)
                owner.SelectedItem = this;
        }
    }
}
