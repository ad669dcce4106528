/*
 * Moves the current project's history forward one step. Enabled follows History.CanRedo and is off
 * when there is no history.
 */
using System.Windows.Forms;

namespace Zaldaren.Design.Commands
{
    /// <summary>
    /// Redoes the last undone step of the current project's history.
    /// </summary>
    public class RedoCommand : BaseCommand
    {
        public RedoCommand()
        {
            Text = "&Redo";
            Tooltip = "Redo (Ctrl+Y)|Redo the last undone change.";
            Shortcut = Shortcut.CtrlY;
            TrackChanges = false;
        }

        protected override void OnExecute(params object[] values)
        {
            if (History != null && History.CanRedo)
                History.Redo();
            // Runs even when nothing was redone. It passes true, where UndoCommand passes false
            // for the same call.
            Command.NotifyUndone(true);
        }

        protected override void OnUpdate()
        {
            Enabled = History != null && History.CanRedo;
        }
    }
}
