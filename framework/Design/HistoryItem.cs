using System.Collections;

namespace Zaldaren.Design
{
    /// <summary>
    /// One undoable change: the object and its state from before the change. Undo and Redo swap
    /// the saved state with the object's current one.
    /// </summary>
    public class HistoryItem
    {
        private readonly IHistoryData data;
        private readonly ProjectHistory.ChangeTypes changeType;
        private HistoryState state;
        private HistoryContext context;

        public HistoryItem(IHistoryData data, string name, ProjectHistory.ChangeTypes changeType)
        {
            this.data = data;
            this.changeType = changeType;
            if (data != null)
                state = data.Save();
        }

        /// <summary>The object whose state this item keeps.</summary>
        public IHistoryData Data
        {
            get { return data; }
        }

        public virtual ProjectHistory.ChangeTypes ChangeType
        {
            get { return changeType; }
        }

        /// <summary>Where the user was when the change was made.</summary>
        public HistoryContext Context
        {
            get { return context; }
            set { context = value; }
        }

        public virtual void Undo()
        {
            Swap();
        }

        public virtual void Redo()
        {
            Swap();
        }

        private void Swap()
        {
            HistoryState current = data.Save();
            data.Restore(state);
            state = current;
        }
    }

    /// <summary>Changes grouped by BeginTransaction/Commit, undone and redone as one.</summary>
    internal sealed class HistoryTransaction : HistoryItem
    {
        public readonly ArrayList Items = new ArrayList();

        public HistoryTransaction(string name)
            : base(null, name, ProjectHistory.ChangeTypes.None)
        {
        }

        public override ProjectHistory.ChangeTypes ChangeType
        {
            get
            {
                ProjectHistory.ChangeTypes types = ProjectHistory.ChangeTypes.None;
                foreach (HistoryItem item in Items)
                    types |= item.ChangeType;
                return types;
            }
        }

        public override void Undo()
        {
            for (int i = Items.Count - 1; i >= 0; i--)
                ((HistoryItem)Items[i]).Undo();
        }

        public override void Redo()
        {
            foreach (HistoryItem item in Items)
                item.Redo();
        }

        /// <summary>Adds the single changes, latest first.</summary>
        public static void AddLeaves(HistoryItem item, ArrayList list)
        {
            HistoryTransaction t = item as HistoryTransaction;
            if (t == null)
            {
                list.Add(item);
                return;
            }
            for (int i = t.Items.Count - 1; i >= 0; i--)
                AddLeaves((HistoryItem)t.Items[i], list);
        }
    }
}
