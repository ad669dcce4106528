using Zaldaren.Design.Commands;
using Zaldaren.Design.Commands.Ribbon;

namespace Zaldaren.Design.UI.Decision
{
    /// <summary>Keeps the changes made in the question editor and closes it (OK).</summary>
    public class AcceptChangesAndCloseItemCommand : BaseCommand
    {
        public AcceptChangesAndCloseItemCommand()
        {
            Text = "&Save and Close";
            Tooltip = "Save and Close|Keep the changes to this question and close the editor.";
            TrackChanges = false;
        }

        protected override void OnExecute(params object[] values)
        {
            if (DecisionFormBase.Instance != null)
                DecisionFormBase.Instance.DoOK(true);
        }
    }

    /// <summary>Closes the question editor and reverts the changes made in it (Cancel).</summary>
    public class CancelChangesAndCloseItemCommand : BaseCommand
    {
        public CancelChangesAndCloseItemCommand()
        {
            Text = "&Cancel";
            Tooltip = "Cancel|Close the editor and discard the changes to this question.";
            TrackChanges = false;
        }

        protected override void OnExecute(params object[] values)
        {
            if (DecisionFormBase.Instance != null)
                DecisionFormBase.Instance.DoCancel();
        }
    }

    /// <summary>The question editor's Close chunk (Save and Close, Cancel), first on every tab.</summary>
    public class DecisionFormCloseChunkCommand : RibbonChunkCommand
    {
        public DecisionFormCloseChunkCommand()
        {
            Text = "Close";
        }
    }

    /// <summary>The question editor's Preview chunk, last on every tab.</summary>
    public class DecisionFormPreviewChunkCommand : RibbonChunkCommand
    {
        public DecisionFormPreviewChunkCommand()
        {
            Text = "Preview";
        }
    }
}
