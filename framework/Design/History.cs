using System;
using System.Collections;

namespace Zaldaren.Design
{
    /// <summary>
    /// Undo and redo lists of snapshots. Add records an object's state before it changes;
    /// BeginTransaction/Commit group changes into one undo step; Suspend stops recording.
    /// </summary>
    public class History
    {
        private readonly ArrayList undo = new ArrayList();
        private readonly ArrayList redo = new ArrayList();
        private readonly Stack open = new Stack();
        private int suspended;

        /// <summary>Raised when the undo or redo list changes, and when a transaction is rolled back.</summary>
        public event EventHandler Change;

        /// <summary>Raised after an item is undone or redone, with the context it was made in.</summary>
        public event HistoryEventHandler Activate;

        /// <summary>Raised when a new undo step starts, to fill in its context.</summary>
        public event HistoryEventHandler QueryContext;

        public bool InTransaction
        {
            get { return open.Count > 0; }
        }

        public bool CanUndo
        {
            get { return undo.Count > 0; }
        }

        public bool CanRedo
        {
            get { return redo.Count > 0; }
        }

        public void Suspend()
        {
            suspended++;
        }

        public void Resume()
        {
            if (suspended > 0)
                suspended--;
        }

        public void Add(IHistoryData data)
        {
            Add(data, null, ProjectHistory.ChangeTypes.Change);
        }

        public void Add(IHistoryData data, string name)
        {
            Add(data, name, ProjectHistory.ChangeTypes.Change);
        }

        /// <summary>Records data's current state, to be called before the change is made.</summary>
        public void Add(IHistoryData data, string name, ProjectHistory.ChangeTypes changeType)
        {
            if (data == null || suspended > 0)
                return;
            HistoryItem item = new HistoryItem(data, name, changeType);
            if (open.Count > 0)
            {
                ((HistoryTransaction)open.Peek()).Items.Add(item);
                return;
            }
            item.Context = OnQueryContext(item);
            Push(item);
        }

        public void BeginTransaction(string name)
        {
            HistoryTransaction t = new HistoryTransaction(name);
            if (open.Count == 0)
                t.Context = OnQueryContext(t);
            open.Push(t);
        }

        /// <summary>Closes the innermost transaction; the outermost becomes one undo step.</summary>
        public void Commit()
        {
            if (open.Count == 0)
                return;
            HistoryTransaction t = (HistoryTransaction)open.Pop();
            if (t.Items.Count == 0)
                return;
            if (open.Count > 0)
                ((HistoryTransaction)open.Peek()).Items.Add(t);
            else
                Push(t);
        }

        public void Commit(string name)
        {
            Commit();
        }

        /// <summary>Undoes the changes of the innermost transaction and drops it.</summary>
        public void Rollback()
        {
            if (open.Count == 0)
                return;
            HistoryTransaction t = (HistoryTransaction)open.Pop();
            Run(t, true);
            OnChange();
        }

        /// <summary>Undoes the last step without keeping it for redo.</summary>
        public void Revert()
        {
            if (undo.Count == 0)
                return;
            HistoryItem item = (HistoryItem)undo[undo.Count - 1];
            undo.RemoveAt(undo.Count - 1);
            Run(item, true);
            OnActivate(item);
            OnChange();
        }

        public void Undo()
        {
            if (undo.Count == 0)
                return;
            HistoryItem item = (HistoryItem)undo[undo.Count - 1];
            undo.RemoveAt(undo.Count - 1);
            Run(item, true);
            redo.Add(item);
            OnActivate(item);
            OnChange();
        }

        public void Redo()
        {
            if (redo.Count == 0)
                return;
            HistoryItem item = (HistoryItem)redo[redo.Count - 1];
            redo.RemoveAt(redo.Count - 1);
            Run(item, false);
            undo.Add(item);
            OnActivate(item);
            OnChange();
        }

        public void Clear()
        {
            undo.Clear();
            redo.Clear();
            open.Clear();
            OnChange();
        }

        public HistoryUndoEnumerator GetUndoEnumerator()
        {
            ArrayList items = new ArrayList();
            for (int i = undo.Count - 1; i >= 0; i--)
                HistoryTransaction.AddLeaves((HistoryItem)undo[i], items);
            return new HistoryUndoEnumerator(items);
        }

        private void Push(HistoryItem item)
        {
            undo.Add(item);
            redo.Clear();
            OnChange();
        }

        /// <summary>Restoring sets properties that would record themselves; recording is off meanwhile.</summary>
        private void Run(HistoryItem item, bool isUndo)
        {
            suspended++;
            try
            {
                if (isUndo)
                    item.Undo();
                else
                    item.Redo();
            }
            finally
            {
                suspended--;
            }
        }

        private HistoryContext OnQueryContext(HistoryItem item)
        {
            HistoryEventArgs e = new HistoryEventArgs(item, null);
            if (QueryContext != null)
                QueryContext(this, e);
            return e.Context;
        }

        protected virtual void OnActivate(HistoryItem item)
        {
            if (Activate != null)
                Activate(this, new HistoryEventArgs(item, item.Context));
        }

        protected virtual void OnChange()
        {
            if (Change != null)
                Change(this, EventArgs.Empty);
        }
    }
}
