using System;
using Zaldaren.Design.Commands;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Design.UI.Ribbon
{
    /// <summary>
    /// A ribbon check box: a button that shows its command's check and, when clicked, turns it
    /// over; the command acts as its check changes.
    /// </summary>
    public class RibbonCheckBox : RibbonButton
    {
        public RibbonCheckBox(ICommand command) : base(command)
        {
        }

        protected override void OnClick(EventArgs e)
        {
            CommandBase command = Command as CommandBase;
            if (command == null || !command.Enabled)
                return;
            // One history step, as a command's run is, so the commands update once the change is made.
            History history = BaseCommand.History;
            if (history != null)
                history.BeginTransaction(command.Text);
            command.Checked = !command.Checked;
            if (history != null)
                history.Commit();
        }
    }
}
