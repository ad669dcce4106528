using System;

namespace Zaldaren.Design
{
    public delegate void HistoryEventHandler(object sender, HistoryEventArgs e);

    /// <summary>
    /// Data of the history's QueryContext (fill in Context) and Activate (an item was undone or
    /// redone) events.
    /// </summary>
    public class HistoryEventArgs : EventArgs
    {
        private HistoryContext context;

        public HistoryEventArgs(HistoryItem item, HistoryContext context)
        {
            this.context = context;
        }

        public HistoryContext Context
        {
            get { return context; }
            set { context = value; }
        }
    }
}
