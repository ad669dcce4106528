using Zaldaren.Design.Commands.Ribbon;

namespace Zaldaren.Design.UI.Decision
{
    /// <summary>The question editor's Close chunk (accept or cancel the changes and close), first on every tab.</summary>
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

    /// <summary>The question editor's Proofing chunk (the spelling check of the question), after Preview.</summary>
    public class DecisionFormProofingChunkCommand : RibbonChunkCommand
    {
        public DecisionFormProofingChunkCommand()
        {
            Text = "Proofing";
        }
    }
}
