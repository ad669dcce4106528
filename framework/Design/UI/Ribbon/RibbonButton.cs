/*
 * Binds a ribbon button to a command. Setting Command moves the Changed subscription from the old
 * command to the new one, takes the popup from a popup command and refreshes the button at once.
 * Each later Changed event refreshes text, image, tooltip, state and Checked. A click runs the
 * command, and disposal drops the subscription.
 */
using System;
using Zaldaren.Design.Commands.Ribbon;
using Zaldaren.Windows.Forms;
using SR = Divelements.SandRibbon;

namespace Zaldaren.Design.UI.Ribbon
{
    /// <summary>
    /// A ribbon button that shows a command's text, image, tooltip and state and runs the
    /// command when clicked; a popup command's button opens the command's popup.
    /// </summary>
    public class RibbonButton : SR.Button
    {
        private ICommand command;

        public RibbonButton(ICommand command)
        {
            Command = command;
        }

        public ICommand Command
        {
            get { return command; }
            set
            {
                // The old command is unhooked first, so a command that has been replaced can no
                // longer change this button.
                if (command != null) command.Changed -= CommandChanged;
                command = value;
                IRibbonPopupCommand popupCommand = value as IRibbonPopupCommand;
                Popup = popupCommand != null ? popupCommand.Popup : null;
                if (command != null) command.Changed += CommandChanged;
                // Called directly so the new command shows at once. With null, Show returns early
                // and only the popup is cleared.
                CommandChanged(this, EventArgs.Empty);
            }
        }

        private void CommandChanged(object sender, EventArgs e)
        {
            RibbonCommandState.Show(this, command);
            if (command != null) Checked = command.Checked;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // The base click runs first, so the button's own Click handlers see the click before
            // the command executes.
            if (command != null) command.Execute();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && command != null) command.Changed -= CommandChanged;
            base.Dispose(disposing);
        }
    }
}
