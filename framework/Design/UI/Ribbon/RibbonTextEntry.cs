/*
 * Keeps a ribbon text entry's enabled state, visibility and tooltip in step with a command,
 * without touching its typed text. The setter swaps the Changed subscription and refreshes at
 * once, and disposal unsubscribes so the command stops referring to this entry.
 */
using System;
using Zaldaren.Windows.Forms;
using SR = Divelements.SandRibbon;

namespace Zaldaren.Design.UI.Ribbon
{
    /// <summary>
    /// A ribbon text entry whose enabled and visible state and tooltip follow a command.
    /// </summary>
    public class RibbonTextEntry : SR.TextEntry
    {
        private ICommand command;

        public RibbonTextEntry(RibbonTextBox textBox) : base(textBox)
        {
        }

        public ICommand Command
        {
            get { return command; }
            set
            {
                // Unhooking before the swap means only the current command can refresh this entry.
                if (command != null) command.Changed -= CommandChanged;
                command = value;
                if (command != null) command.Changed += CommandChanged;
                // An immediate refresh shows the new command's state at once. For null, Show
                // returns without changing anything.
                CommandChanged(this, EventArgs.Empty);
            }
        }

        private void CommandChanged(object sender, EventArgs e)
        {
            RibbonCommandState.Show(this, command);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && command != null) command.Changed -= CommandChanged;
            base.Dispose(disposing);
        }
    }
}
