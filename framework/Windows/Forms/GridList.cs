using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Zaldaren.Windows.Forms.Spelling;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Grid of rows in groups: shows a project (its groups with headers) or a single group,
    /// with columns matched to the items' values by data ID, row numbers and locks. The user
    /// selects rows or groups, edits cells, ticks check boxes, types into empty rows to add
    /// items, and moves rows (by drag and drop or the Move methods). Moves are reported through
    /// ItemsMoved and GroupMoved for the owner to apply to its model; UpdateGrid then reads the
    /// model again.
    /// </summary>
    public partial class GridList : BaseUserControl
    {
        #region Event types

        /// <summary>Where a moved item goes: its new group and index within it, applied in order.</summary>
        public class ItemMovedInfo
        {
            private readonly IGridListItem item;
            private readonly IGridListGroup newgroup;
            private readonly int newindex;

            public ItemMovedInfo(IGridListItem item, IGridListGroup newGroup, int newIndexWithinGroup)
            {
                this.item = item;
                newgroup = newGroup;
                newindex = newIndexWithinGroup;
            }

            public IGridListItem Item
            {
                get { return item; }
            }

            public IGridListGroup NewGroup
            {
                get { return newgroup; }
            }

            /// <summary>Index the item takes once removed from its group and inserted into NewGroup.</summary>
            public int NewIndexWithinGroup
            {
                get { return newindex; }
            }
        }

        public class ItemsMovedEventArgs : EventArgs
        {
            private readonly ItemMovedInfo[] itemsmoved;

            public ItemsMovedEventArgs(ItemMovedInfo[] itemsMoved)
            {
                itemsmoved = itemsMoved;
            }

            public ItemMovedInfo[] ItemsMoved
            {
                get { return itemsmoved; }
            }
        }

        public delegate void ItemsMovedEventHandler(object sender, ItemsMovedEventArgs args);

        public class GroupMovedEventArgs : EventArgs
        {
            private readonly IGridListGroup group;
            private readonly int groupindex;

            public GroupMovedEventArgs(IGridListGroup group, int groupIndex)
            {
                this.group = group;
                groupindex = groupIndex;
            }

            public IGridListGroup Group
            {
                get { return group; }
            }

            /// <summary>The group's new index among the project's groups.</summary>
            public int GroupIndex
            {
                get { return groupindex; }
            }
        }

        public delegate void GroupMovedEventHandler(object sender, GroupMovedEventArgs args);

        #endregion

        /// <summary>Raised when the selected item, items or group change.</summary>
        public event EventHandler SelectedItemChanged;

        /// <summary>Raised when the user drops dragged rows, before ItemsMoved.</summary>
        public event EventHandler MoveBeginning;

        public event ItemsMovedEventHandler ItemsMoved;

        public event GroupMovedEventHandler GroupMoved;

        /// <summary>Raised when Delete is pressed while no cell is being edited.</summary>
        public event EventHandler DeletePressed;

        private IGridListProject project;
        private IGridListGroup group;
        private GridListColumn[] columns;
        private GridListAppearance appearance = new GridListAppearance();
        private int rowheight = 23;
        private GridListNumberingStyle numberingstyle = GridListNumberingStyle.None;
        private GridListDisplayCount displaycountmode = GridListDisplayCount.None;
        private bool allowdragdrop;
        private bool allowmultiselect;
        private bool showheader = true;
        private bool showitemlinks;
        private bool showscrollbar = true;
        private bool showgroupincludecombo;
        private bool showgroupincludeoption;
        private bool smalllistmode;
        private bool usefixedrowcount;
        private int fixedrowcount;
        private bool lastgrouplocked;
        private string lockedlastgroupchecktext = string.Empty;
        private bool editablegroupheaders = true;
        private bool checkcheckboxonclick;
        private bool overrideundoredo;
        private bool inmouseup;
        private SpellChecker spellchecker = ZaldarenApplication.SpellChecker;
        private bool suspendupdates;
        private int updatecount;
        private bool updating;

        private readonly ArrayList rows = new ArrayList();
        private Hashtable wrappers = new Hashtable();
        private readonly Hashtable groupcounts = new Hashtable();
        private readonly ArrayList selected = new ArrayList();
        private IGridListGroup selectedgroup;
        private IGridListItem anchor;
        private readonly VScrollBar scrollbar = new VScrollBar();

        public GridList()
        {
            SetStyle(ControlStyles.Selectable | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            TabStop = true;
            BackColor = Color.White;
            scrollbar.Dock = DockStyle.Right;
            scrollbar.SmallChange = rowheight;
            scrollbar.ValueChanged += new EventHandler(scrollbar_ValueChanged);
            Controls.Add(scrollbar);
        }

        #region Properties

        /// <summary>The project whose groups are shown, each under a header.</summary>
        public IGridListProject Project
        {
            get { return project; }
            set
            {
                CancelEdit();
                project = value;
                if (value != null)
                    group = null;
                ClearSelection();
                UpdateGrid();
            }
        }

        /// <summary>The single group shown when there is no project, without a header.</summary>
        public IGridListGroup Group
        {
            get { return group; }
            set
            {
                CancelEdit();
                group = value;
                if (value != null)
                    project = null;
                ClearSelection();
                UpdateGrid();
            }
        }

        public GridListColumn[] Columns
        {
            get { return columns; }
            set { columns = value; Invalidate(); }
        }

        public GridListAppearance Appearance
        {
            get { return appearance; }
            set { appearance = value ?? new GridListAppearance(); Invalidate(); }
        }

        /// <summary>Height of an item row in pixels.</summary>
        public int RowHeight
        {
            get { return rowheight; }
            set { rowheight = Math.Max(8, value); scrollbar.SmallChange = rowheight; UpdateGrid(); }
        }

        public GridListNumberingStyle NumberingStyle
        {
            get { return numberingstyle; }
            set { numberingstyle = value; UpdateGrid(); }
        }

        public GridListDisplayCount DisplayCountMode
        {
            get { return displaycountmode; }
            set { displaycountmode = value; Invalidate(); }
        }

        /// <summary>Whether rows may be dragged to another place.</summary>
        public bool AllowDragDrop
        {
            get { return allowdragdrop; }
            set { allowdragdrop = value; }
        }

        public bool AllowMultiSelect
        {
            get { return allowmultiselect; }
            set { allowmultiselect = value; }
        }

        /// <summary>Whether the column headers are shown.</summary>
        public bool ShowHeader
        {
            get { return showheader; }
            set { showheader = value; UpdateScrollbar(); Invalidate(); }
        }

        /// <summary>Whether the locks of the rows are shown left of the cells.</summary>
        public bool ShowItemLinks
        {
            get { return showitemlinks; }
            set { showitemlinks = value; Invalidate(); }
        }

        public bool ShowScrollbar
        {
            get { return showscrollbar; }
            set { showscrollbar = value; UpdateScrollbar(); }
        }

        /// <summary>
        /// Whether a group header offers how many of its rows are drawn; the count shows as text
        /// (the ribbon's combo sets it).
        /// </summary>
        public bool ShowGroupIncludeCombo
        {
            get { return showgroupincludecombo; }
            set { showgroupincludecombo = value; Invalidate(); }
        }

        /// <summary>Whether a group header shows how many of its rows are drawn.</summary>
        public bool ShowGroupIncludeOption
        {
            get { return showgroupincludeoption; }
            set { showgroupincludeoption = value; Invalidate(); }
        }

        /// <summary>Compact rows: the headers and rows take their smallest height.</summary>
        public bool SmallListMode
        {
            get { return smalllistmode; }
            set { smalllistmode = value; UpdateGrid(); }
        }

        /// <summary>Whether a single group always shows FixedRowCount rows, empty ones to type into.</summary>
        public bool UseFixedRowCount
        {
            get { return usefixedrowcount; }
            set { usefixedrowcount = value; UpdateGrid(); }
        }

        public int FixedRowCount
        {
            get { return fixedrowcount; }
            set { fixedrowcount = Math.Max(0, value); UpdateGrid(); }
        }

        /// <summary>Whether the last group stays last: it is not moved, and nothing moves into it.</summary>
        public bool LastGroupLocked
        {
            get { return lastgrouplocked; }
            set { lastgrouplocked = value; Invalidate(); }
        }

        /// <summary>Text of the check shown in the header of a locked last group.</summary>
        public string LockedLastGroupCheckText
        {
            get { return lockedlastgroupchecktext; }
            set { lockedlastgroupchecktext = value ?? string.Empty; Invalidate(); }
        }

        /// <summary>Whether a double click on a group's title edits it.</summary>
        public bool EditableGroupHeaders
        {
            get { return editablegroupheaders; }
            set { editablegroupheaders = value; }
        }

        /// <summary>Whether one click on a check box ticks it even when its row is not selected.</summary>
        public bool CheckCheckBoxOnClick
        {
            get { return checkcheckboxonclick; }
            set { checkcheckboxonclick = value; }
        }

        /// <summary>Whether Ctrl+Z and Ctrl+Y undo typing in the cell editor instead of the project.</summary>
        public bool OverrideUndoRedo
        {
            get { return overrideundoredo; }
            set { overrideundoredo = value; }
        }

        /// <summary>True while the grid handles a mouse button release.</summary>
        public bool InMouseUp
        {
            get { return inmouseup; }
            set { inmouseup = value; }
        }

        /// <summary>The engine that checks the text typed into cells.</summary>
        public SpellChecker SpellChecker
        {
            get { return spellchecker; }
            set { spellchecker = value; }
        }

        /// <summary>While true, UpdateGrid does not read the model.</summary>
        public bool SuspendUpdates
        {
            get { return suspendupdates; }
            set { suspendupdates = value; }
        }

        /// <summary>True while the grid reads the model (UpdateGrid, BeginUpdate to EndUpdate).</summary>
        public bool Updating
        {
            get { return updating || updatecount > 0; }
        }

        /// <summary>The items shown, in order.</summary>
        public GridListItemCollection Items
        {
            get
            {
                GridListItemCollection items = new GridListItemCollection();
                foreach (GridListRow row in rows)
                {
                    if (row.Item != null)
                        items.Add(row.Item.Item);
                }
                return items;
            }
        }

        #endregion

        #region Reading the model

        public void BeginUpdate()
        {
            updatecount++;
        }

        public void EndUpdate()
        {
            if (updatecount > 0 && --updatecount == 0)
                UpdateGrid();
        }

        private IGridListGroup[] Groups
        {
            get
            {
                IGridListGroup[] groups = null;
                if (project != null)
                    groups = project.GridListGroups;
                else if (group != null)
                    groups = new IGridListGroup[] { group };
                return groups ?? new IGridListGroup[0];
            }
        }

        private int GroupHeaderHeight
        {
            get { return smalllistmode ? 18 : 24; }
        }

        private int ItemRowHeight
        {
            get { return smalllistmode ? Math.Min(rowheight, 18) : rowheight; }
        }

        /// <summary>Reads the groups and items again and repaints; nothing while SuspendUpdates.</summary>
        public void UpdateGrid()
        {
            if (suspendupdates || updatecount > 0)
                return;
            updating = true;
            try
            {
                Rebuild();
            }
            finally
            {
                updating = false;
            }
            UpdateScrollbar();
            Invalidate();
        }

        private void Rebuild()
        {
            CancelEdit();
            rows.Clear();
            groupcounts.Clear();
            Hashtable old = wrappers;
            wrappers = new Hashtable();
            IGridListGroup[] groups = Groups;
            bool headers = project != null;
            int y = 0;
            int number = 0;
            int itemrow = 0;
            for (int gi = 0; gi < groups.Length; gi++)
            {
                IGridListGroup g = groups[gi];
                if (g == null)
                    continue;
                if (headers)
                    y = AddRow(new GridListRow(this, g, null, true), gi, y, GroupHeaderHeight);
                IGridListItem[] items = g.GridListItems ?? new IGridListItem[0];
                groupcounts[g] = items.Length;
                if (headers && !g.Expanded)
                    continue;
                int k = 0;
                foreach (IGridListItem it in items)
                {
                    if (it == null || !it.Visible)
                        continue;
                    GridListItem wrapper = (GridListItem)old[it] ?? new GridListItem(this, it);
                    wrappers[it] = wrapper;
                    wrapper.Group = g;
                    wrapper.IndexInGroup = k;
                    GridListRow row = new GridListRow(this, g, wrapper, false);
                    row.RowIndex = itemrow++;
                    wrapper.Row = row;
                    bool placeholder = false;
                    GridListItemValues values = it.Values;
                    if (values != null)
                    {
                        foreach (GridListItemValue value in values)
                        {
                            value.Item = wrapper;
                            placeholder |= value.OverrideColumns;
                        }
                    }
                    if (!placeholder)
                    {
                        k++;
                        number++;
                        if (numberingstyle == GridListNumberingStyle.Numeric)
                            row.Number = number.ToString();
                        else if (numberingstyle == GridListNumberingStyle.Outline)
                            row.Number = (gi + 1) + "." + k;
                        else if (numberingstyle == GridListNumberingStyle.Staggered)
                            row.Number = k.ToString();
                    }
                    y = AddRow(row, gi, y, ItemRowHeight);
                }
                groupcounts[g] = k;
                if (!headers)
                {
                    int empty = usefixedrowcount ? fixedrowcount - k : (HasFirstRowNullText ? 1 : 0);
                    for (int i = 0; i < empty; i++)
                    {
                        GridListRow row = new GridListRow(this, g, null, false);
                        row.RowIndex = itemrow++;
                        y = AddRow(row, gi, y, ItemRowHeight);
                    }
                }
            }
            foreach (GridListItem gone in old.Values)
            {
                if (!wrappers.ContainsKey(gone.Item))
                    gone.Row = null;
            }
            for (int i = selected.Count - 1; i >= 0; i--)
            {
                if (!wrappers.ContainsKey(selected[i]))
                    selected.RemoveAt(i);
            }
        }

        private int AddRow(GridListRow row, int groupIndex, int y, int height)
        {
            row.GroupIndex = groupIndex;
            row.Top = y;
            row.Height = height;
            rows.Add(row);
            return y + height;
        }

        private bool HasFirstRowNullText
        {
            get
            {
                if (columns != null)
                {
                    foreach (GridListColumn column in columns)
                    {
                        if (column.Visible && column.FirstRowNullText.Length > 0)
                            return true;
                    }
                }
                return false;
            }
        }

        private GridListItem Wrapper(IGridListItem item)
        {
            return item == null ? null : (GridListItem)wrappers[item];
        }

        /// <summary>The group that holds the item now (also when moved since the grid read the model), or null.</summary>
        private IGridListGroup GroupOf(IGridListItem item)
        {
            GridListItem wrapper = Wrapper(item);
            if (wrapper != null && Array.IndexOf(wrapper.Group.GridListItems ?? new IGridListItem[0], item) >= 0)
                return wrapper.Group;
            foreach (IGridListGroup g in Groups)
            {
                if (g != null && Array.IndexOf(g.GridListItems ?? new IGridListItem[0], item) >= 0)
                    return g;
            }
            return null;
        }

        #endregion

        #region Selection

        /// <summary>The first selected item; setting it selects that item alone (null selects none).</summary>
        public IGridListItem SelectedItem
        {
            get { return selected.Count > 0 ? (IGridListItem)selected[0] : null; }
            set
            {
                if (selected.Count == 1 && selected[0] == value && (value == null || selectedgroup == GroupOf(value)))
                    return;
                selected.Clear();
                if (value != null)
                {
                    selected.Add(value);
                    selectedgroup = GroupOf(value);
                }
                anchor = value;
                EnsureVisible(value);
                OnSelectedItemChanged(EventArgs.Empty);
            }
        }

        /// <summary>The selected items in the order they were selected.</summary>
        public GridListItemCollection SelectedItems
        {
            get
            {
                GridListItemCollection items = new GridListItemCollection();
                foreach (IGridListItem item in selected)
                    items.Add(item);
                return items;
            }
            set
            {
                selected.Clear();
                if (value != null)
                {
                    foreach (IGridListItem item in value)
                    {
                        if (item != null && !selected.Contains(item))
                            selected.Add(item);
                    }
                }
                if (selected.Count > 0)
                    selectedgroup = GroupOf((IGridListItem)selected[0]);
                anchor = SelectedItem;
                OnSelectedItemChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// The selected group: the one whose header is selected, or that of the selected item.
        /// Setting it selects the header alone.
        /// </summary>
        public IGridListGroup SelectedGroup
        {
            get { return selectedgroup; }
            set
            {
                if (selectedgroup == value && selected.Count == 0)
                    return;
                selected.Clear();
                selectedgroup = value;
                anchor = null;
                OnSelectedItemChanged(EventArgs.Empty);
            }
        }

        private void ClearSelection()
        {
            selected.Clear();
            selectedgroup = null;
            anchor = null;
        }

        protected virtual void OnSelectedItemChanged(EventArgs e)
        {
            Invalidate();
            if (SelectedItemChanged != null)
                SelectedItemChanged(this, e);
        }

        /// <summary>Selects the row's item the way a click does: alone, toggled (Ctrl) or as a range (Shift).</summary>
        private void ClickSelect(GridListRow row, Keys modifiers)
        {
            IGridListItem item = row.Item.Item;
            if (allowmultiselect && (modifiers & Keys.Control) != 0)
            {
                if (selected.Contains(item))
                    selected.Remove(item);
                else
                    selected.Add(item);
                anchor = item;
            }
            else if (allowmultiselect && (modifiers & Keys.Shift) != 0 && Wrapper(anchor) != null && Wrapper(anchor).Row != null)
            {
                int from = rows.IndexOf(Wrapper(anchor).Row);
                int to = rows.IndexOf(row);
                selected.Clear();
                for (int i = Math.Min(from, to); i <= Math.Max(from, to); i++)
                {
                    GridListRow r = (GridListRow)rows[i];
                    if (r.Item != null)
                        selected.Add(r.Item.Item);
                }
            }
            else
            {
                selected.Clear();
                selected.Add(item);
                anchor = item;
            }
            selectedgroup = selected.Count > 0 ? GroupOf((IGridListItem)selected[0]) : row.Group;
            OnSelectedItemChanged(EventArgs.Empty);
        }

        #endregion

        #region Moving

        /// <summary>The items of the group in the model's order, without placeholder rows.</summary>
        private static ArrayList ModelOrder(IGridListGroup g)
        {
            ArrayList list = new ArrayList();
            foreach (IGridListItem item in g.GridListItems ?? new IGridListItem[0])
            {
                bool placeholder = false;
                GridListItemValues values = item.Values;
                if (values != null)
                {
                    foreach (GridListItemValue value in values)
                        placeholder |= value.OverrideColumns;
                }
                if (!placeholder)
                    list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Moves the items, in their order, to stand together at index of the target group (an
        /// index among the group's other items) and reports the move through ItemsMoved.
        /// </summary>
        private void MoveItemsTo(ArrayList items, IGridListGroup target, int index)
        {
            if (items.Count == 0 || target == null)
                return;
            CommitEdit();
            Hashtable lists = new Hashtable();
            ArrayList final = new ArrayList(ModelOrder(target));
            foreach (IGridListItem item in items)
                final.Remove(item);
            final.InsertRange(Math.Max(0, Math.Min(index, final.Count)), items);

            ArrayList infos = new ArrayList();
            foreach (IGridListItem item in items)
            {
                IGridListGroup source = GroupOf(item);
                ArrayList current = ListOf(lists, source);
                current.Remove(item);
                ArrayList targetlist = ListOf(lists, target);
                int at = final.IndexOf(item);
                int pos = at == 0 ? 0 : targetlist.IndexOf(final[at - 1]) + 1;
                targetlist.Insert(pos, item);
                infos.Add(new ItemMovedInfo(item, target, pos));
            }
            if (ItemsMoved != null)
                ItemsMoved(this, new ItemsMovedEventArgs((ItemMovedInfo[])infos.ToArray(typeof(ItemMovedInfo))));
            UpdateGrid();
            selectedgroup = target;
        }

        private static ArrayList ListOf(Hashtable lists, IGridListGroup g)
        {
            if (g == null)
                return new ArrayList();
            ArrayList list = (ArrayList)lists[g];
            if (list == null)
            {
                list = ModelOrder(g);
                lists[g] = list;
            }
            return list;
        }

        /// <summary>
        /// Moves the items to index in the group of the first of them (an index past the end puts
        /// them last). selectItems makes the moved items the selection.
        /// </summary>
        public void MoveItems(GridListItemCollection items, int index, bool selectItems)
        {
            if (items == null || items.Count == 0)
                return;
            ArrayList list = new ArrayList();
            foreach (IGridListItem item in items)
                list.Add(item);
            MoveItemsTo(list, GroupOf(items[0]), index);
            if (selectItems)
                SelectedItems = items;
        }

        /// <summary>
        /// The group's items without asking them for their values (they may be half made while
        /// commands update): a group with a selected item shows no placeholder row.
        /// </summary>
        private static IGridListItem[] ItemsOf(IGridListGroup g)
        {
            return g.GridListItems ?? new IGridListItem[0];
        }

        /// <summary>The selected items in the model's order, when all are in one group.</summary>
        private ArrayList SelectedInOrder(out IGridListGroup g, out int first, out int last)
        {
            g = null;
            first = last = -1;
            if (selected.Count == 0)
                return null;
            g = GroupOf((IGridListItem)selected[0]);
            if (g == null)
                return null;
            ArrayList order = new ArrayList(ItemsOf(g));
            ArrayList result = new ArrayList();
            foreach (IGridListItem item in order)
            {
                if (selected.Contains(item))
                    result.Add(item);
            }
            if (result.Count != selected.Count)
                return null;
            first = order.IndexOf(result[0]);
            last = order.IndexOf(result[result.Count - 1]);
            return result;
        }

        /// <summary>The neighbouring group the selection may move into, or null.</summary>
        private IGridListGroup NeighbourGroup(IGridListGroup g, bool up)
        {
            if (project == null)
                return null;
            IGridListGroup[] groups = Groups;
            int i = Array.IndexOf(groups, g);
            int j = up ? i - 1 : i + 1;
            if (i < 0 || j < 0 || j >= groups.Length)
                return null;
            if (lastgrouplocked && (i == groups.Length - 1 || j == groups.Length - 1))
                return null;
            return groups[j];
        }

        /// <summary>Whether the selected items can move one place up (or down).</summary>
        public bool CanMoveSelectedItems(bool up)
        {
            IGridListGroup g;
            int first, last;
            ArrayList items = SelectedInOrder(out g, out first, out last);
            if (items == null)
                return false;
            int count = ItemsOf(g).Length;
            if (up ? first > 0 : last < count - 1)
                return true;
            return NeighbourGroup(g, up) != null;
        }

        /// <summary>
        /// Moves the selected items one place up (or down), together; past the edge of their
        /// group into the end (or start) of the neighbouring group.
        /// </summary>
        public void MoveSelectedItems(bool up)
        {
            IGridListGroup g;
            int first, last;
            ArrayList items = SelectedInOrder(out g, out first, out last);
            if (items == null)
                return;
            int count = ItemsOf(g).Length;
            if (up ? first > 0 : last < count - 1)
            {
                MoveItemsTo(items, g, up ? first - 1 : first + 1);
            }
            else
            {
                IGridListGroup target = NeighbourGroup(g, up);
                if (target == null)
                    return;
                MoveItemsTo(items, target, up ? int.MaxValue : 0);
            }
            selected.Clear();
            selected.AddRange(items);
            selectedgroup = GroupOf((IGridListItem)items[0]);
            EnsureVisible((IGridListItem)items[0]);
            OnSelectedItemChanged(EventArgs.Empty);
        }

        /// <summary>Whether the selected group can move one place up (or down).</summary>
        public bool CanMoveSelectedGroup(bool up)
        {
            if (project == null || selectedgroup == null)
                return false;
            IGridListGroup[] groups = Groups;
            int i = Array.IndexOf(groups, selectedgroup);
            int j = up ? i - 1 : i + 1;
            if (i < 0 || j < 0 || j >= groups.Length)
                return false;
            return !(lastgrouplocked && (i == groups.Length - 1 || j == groups.Length - 1));
        }

        /// <summary>Moves the selected group one place up (or down), reported through GroupMoved.</summary>
        public void MoveSelectedGroup(bool up)
        {
            if (!CanMoveSelectedGroup(up))
                return;
            CommitEdit();
            IGridListGroup g = selectedgroup;
            int i = Array.IndexOf(Groups, g);
            if (GroupMoved != null)
                GroupMoved(this, new GroupMovedEventArgs(g, up ? i - 1 : i + 1));
            UpdateGrid();
            selectedgroup = g;
            OnSelectedItemChanged(EventArgs.Empty);
        }

        #endregion
    }
}
