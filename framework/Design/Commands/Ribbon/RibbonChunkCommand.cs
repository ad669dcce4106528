namespace Zaldaren.Design.Commands.Ribbon
{
    /// <summary>
    /// The command behind a ribbon chunk: its caption and when it shows. Running it does nothing.
    /// </summary>
    public class RibbonChunkCommand : BaseCommand
    {
        public RibbonChunkCommand()
        {
            TrackChanges = false;
        }

        protected override void OnExecute(params object[] values)
        {
            // A chunk is a caption over its items; there is nothing to run.
        }
    }

    /// <summary>The Clipboard chunk (cut, copy, paste).</summary>
    public class RibbonChunkClipboardCommand : RibbonChunkCommand
    {
        public RibbonChunkClipboardCommand()
        {
            Text = "Clipboard";
        }
    }

    /// <summary>The Media chunk (pictures and movies on the slide).</summary>
    public class RibbonChunkMediaCommand : RibbonChunkCommand
    {
        public RibbonChunkMediaCommand()
        {
            Text = "Media";
        }
    }

    /// <summary>The chunk of the slide master's layouts.</summary>
    public class RibbonChunkMasterLayoutCommand : RibbonChunkCommand
    {
        public RibbonChunkMasterLayoutCommand()
        {
            Text = "Master Layout";
            Events |= ProjectEvent.ViewChanged;
        }

        protected override void OnUpdate()
        {
            Visible = View == Views.Master;
        }
    }
}
