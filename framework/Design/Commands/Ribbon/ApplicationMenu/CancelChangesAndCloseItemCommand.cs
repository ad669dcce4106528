using Zaldaren.Design.UI;
using Zaldaren.Design.UI.Decision;

namespace Zaldaren.Design.Commands.Ribbon.ApplicationMenu
{
    /// <summary>
    /// The question editor's application menu item that drops the changes and closes the editor.
    /// </summary>
    public class CancelChangesAndCloseItemCommand : BaseCommand
    {
        public CancelChangesAndCloseItemCommand()
        {
            Text = "&Cancel Changes and Close";
            TrackChanges = false;
        }

        protected override void OnExecute(params object[] values)
        {
            DecisionFormBase form = MainFormBase.Current as DecisionFormBase;
            if (form != null)
                form.DoCancel();
        }
    }
}
