using System;
using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Context menu of CommandMenuItems; each item takes its command's state as the menu opens.
    /// </summary>
    public class CommandContextMenu : ContextMenu
    {
        protected override void OnPopup(EventArgs e)
        {
            UpdateItems(MenuItems);
            base.OnPopup(e);
        }

        internal static void UpdateItems(Menu.MenuItemCollection items)
        {
            foreach (MenuItem item in items)
            {
                CommandMenuItem commandItem = item as CommandMenuItem;
                if (commandItem != null)
                    commandItem.UpdateFromCommand();
            }
        }
    }
}
