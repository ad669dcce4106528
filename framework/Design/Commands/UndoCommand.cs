/*
 * Steps the current project's history back once. Enabled follows History.CanUndo and is off when
 * there is no history.
 */
using System.Windows.Forms;

namespace Zaldaren.Design.Commands
{
    /// <summary>
    /// Undoes the last step of the current project's history.
    /// </summary>
    public class UndoCommand : BaseCommand
    {
        public UndoCommand()
        {
            Text = "&Undo";
            Tooltip = "Undo (Ctrl+Z)|Undo the last change.";
            Shortcut = Shortcut.CtrlZ;
            TrackChanges = false;
        }

        protected override void OnExecute(params object[] values)
        {
            if (History != null && History.CanUndo)
                History.Undo();
            // Called whether or not a step was undone. False marks an undo; RedoCommand passes
            // true.
            Command.NotifyUndone(false);
        }

        protected override void OnUpdate()
        {
            Enabled = History != null && History.CanUndo;
        }
    }
}
