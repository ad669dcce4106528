using System;
using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Menu item that shows a command (text, state, shortcut) and executes it when clicked;
    /// made with "-" it is a separator.
    /// </summary>
    public class CommandMenuItem : MenuItem
    {
        private readonly ICommand command;

        public CommandMenuItem(string text)
            : base(text)
        {
        }

        public CommandMenuItem(ICommand command)
        {
            this.command = command;
            if (command != null)
                Text = command.Text;
        }

        public ICommand Command
        {
            get { return command; }
        }

        /// <summary>Updates the command, then takes its state; sub items follow.</summary>
        internal void UpdateFromCommand()
        {
            if (command != null)
            {
                command.Update();
                Text = command.Text;
                Enabled = command.Enabled;
                Visible = command.Visible;
                Checked = command.Checked;
                Shortcut = command.Shortcut;
            }
            CommandContextMenu.UpdateItems(MenuItems);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (command != null && MenuItems.Count == 0)
                command.Execute();
        }
    }
}
