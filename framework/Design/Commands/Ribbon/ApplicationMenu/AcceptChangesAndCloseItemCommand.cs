using Zaldaren.Design.UI;
using Zaldaren.Design.UI.Decision;

namespace Zaldaren.Design.Commands.Ribbon.ApplicationMenu
{
    /// <summary>
    /// The question editor's application menu item that keeps the changes and closes the editor.
    /// </summary>
    public class AcceptChangesAndCloseItemCommand : BaseCommand
    {
        public AcceptChangesAndCloseItemCommand()
        {
            Text = "&Accept Changes and Close";
            TrackChanges = false;
        }

        protected override void OnExecute(params object[] values)
        {
            DecisionFormBase form = MainFormBase.Current as DecisionFormBase;
            if (form != null)
                form.DoOK(true);
        }
    }
}
