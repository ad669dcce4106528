using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Combo box of the framework's flat look.
    /// </summary>
    public class ComboBoxEx : ComboBox
    {
        public ComboBoxEx()
        {
            FlatStyle = FlatStyle.Flat;
        }

        /// <summary>A choice made with the keys is committed as a click's is (Mono raises SelectionChangeCommitted for the mouse alone).</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            int index = SelectedIndex;
            base.OnKeyDown(e);
            if (SelectedIndex != index)
                OnSelectionChangeCommitted(EventArgs.Empty);
        }

        /// <summary>Owner-drawn, each item shows its text; an enum value its Description, when it has one.</summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
                TextRenderer.DrawText(e.Graphics, ItemText(Items[e.Index]), Font, e.Bounds, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }

        private string ItemText(object item)
        {
            FieldInfo field = item is Enum ? item.GetType().GetField(item.ToString()) : null;
            DescriptionAttribute description = field != null ? (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) : null;
            return description != null ? description.Description : GetItemText(item);
        }
    }
}
