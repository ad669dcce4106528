using System;
using Zaldaren.Windows.Forms;
using SR = Divelements.SandRibbon;

namespace Zaldaren.Design.UI.Ribbon
{
    /// <summary>
    /// A chunk of a ribbon tab whose caption and visibility follow a chunk command.
    /// </summary>
    public class RibbonChunk : SR.Chunk
    {
        private readonly ICommand command;

        public RibbonChunk(ICommand command)
        {
            this.command = command;
            command.Changed += CommandChanged;
            CommandChanged(this, EventArgs.Empty);
        }

        private void CommandChanged(object sender, EventArgs e)
        {
            RibbonCommandState.Show(this, command);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) command.Changed -= CommandChanged;
            base.Dispose(disposing);
        }
    }
}
