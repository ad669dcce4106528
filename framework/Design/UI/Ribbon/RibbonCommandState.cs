/*
 * Copies a command's state onto one ribbon item. Items of different kinds take different parts:
 * pages hide their tab, text entries keep their own text, and only widgets get a tooltip and
 * image.
 */
using System.Windows.Forms;
using Zaldaren.Windows.Forms;
using SR = Divelements.SandRibbon;

namespace Zaldaren.Design.UI.Ribbon
{
    /// <summary>
    /// Shows a command's text, image, tooltip, enabled and visible state on a ribbon item.
    /// </summary>
    internal static class RibbonCommandState
    {
        public static void Show(Control item, ICommand command)
        {
            if (command == null) return;
            CommandBase commandBase = command as CommandBase;
            // A CommandBase may answer visibility per item, so the item is passed in. Other
            // commands give one Visible for every item.
            bool visible = commandBase != null ? commandBase.GetVisible(item) : command.Visible;
            item.Enabled = command.Enabled;
            SR.RibbonPage page = item as SR.RibbonPage;
            if (page != null) page.TabVisible = visible;
            else item.Visible = visible;
            // A text entry's Text is what the user typed, so the command's text is not written
            // over it.
            if (!(item is SR.TextEntry))
                item.Text = command.Text;
            SR.WidgetBase widget = item as SR.WidgetBase;
            if (widget == null) return;
            widget.ToolTipText = command.Tooltip;
            // Text entries and combo boxes get a tooltip but no image.
            if (!(item is SR.TextEntry || item is SR.ComboBox))
                widget.Image = command.Image;
        }
    }
}
