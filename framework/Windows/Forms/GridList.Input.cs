/*
 * Handles mouse, keyboard, drag-and-drop and in-place editing for the grid list. Clicks are
 * hit-tested to rows and columns, then select rows, toggle groups, follow links, flip check boxes
 * or open an editor. One editor at a time lives in editor, with editrow, editcolumn and
 * editingheader saying what it edits. Most closes go through CommitEdit or CancelEdit, often
 * deferred with BeginInvoke until the editor's own event has finished. A drag begins after the
 * pointer moves past the system drag size, and DropTarget computes where the moved items land.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    public partial class GridList
    {
        /// <summary>
        /// The one open cell or header editor, or null. OnKeyDown ignores keys while it is set, and
        /// deferred commits compare against it to drop stale requests.
        /// </summary>
        private Control editor;
        private GridListRow editrow;
        /// <summary>
        /// -1 while no cell is being edited. editingheader means editrow's group title is being
        /// edited instead of a cell.
        /// </summary>
        private int editcolumn = -1;
        private bool editingheader;
        private Point dragstart = Point.Empty;
        /// <summary>
        /// Set on mouse down either to start a drag or to postpone narrowing a multi-selection
        /// until mouse up. It is cleared on mouse up or when the drag begins.
        /// </summary>
        private bool dragpending;

        #region Hit testing

        private GridListRow RowAt(Point p)
        {
            // Points above the content or right of the cells hit no row.
            if (p.Y < ContentTop || p.X >= CellsWidth)
                return null;
            // Converts to content coordinates: with ContentTop 20 and ScrollOffset 100, a click at
            // y 50 looks for the row covering y 130.
            int y = p.Y - ContentTop + ScrollOffset;
            foreach (GridListRow row in rows)
            {
                if (y >= row.Top && y < row.Top + row.Height)
                    return row;
            }
            return null;
        }

        private int ColumnAt(Point p)
        {
            Rectangle[] spans = ColumnSpans();
            for (int i = 0; i < spans.Length; i++)
            {
                // Zero-width spans belong to columns taking no space and can never be hit.
                if (spans[i].Width > 0 && p.X >= spans[i].Left && p.X < spans[i].Right)
                    return i;
            }
            return -1;
        }

        #endregion

        #region Mouse

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Committing first means an open edit is kept before this click changes the selection
            // or opens another editor.
            Focus();
            CommitEdit();
            base.OnMouseDown(e);
            GridListRow row = RowAt(e.Location);
            if (row == null)
                return;
            if (row.IsHeader)
            {
                // A left click on a group's glyph only toggles the group, without selecting it.
                if (e.Button == MouseButtons.Left && GlyphBounds(RowBounds(row)).Contains(e.Location))
                {
                    row.Group.Expanded = !row.Group.Expanded;
                    UpdateGrid();
                    return;
                }
                SelectedGroup = row.Group;
                if (e.Button == MouseButtons.Left && e.Clicks == 2 && editablegroupheaders)
                    EditSelectedGroupHeader();
                return;
            }
            int column = ColumnAt(e.Location);
            // A row without an item is the row for new items. A left click edits the clicked
            // column if it is editable, otherwise the first editable column.
            if (row.Item == null)
            {
                if (e.Button == MouseButtons.Left)
                    BeginEdit(row, FirstEditableColumn(column), -1, 0);
                return;
            }
            // Rows whose value spans the whole width respond only to their links.
            if (SpanningValue(row) != null)
            {
                if (e.Button == MouseButtons.Left)
                    ClickLink(row, e.Location);
                return;
            }
            // Read before the selection changes. It decides whether a click on a check box or
            // editable cell acts at once.
            bool wasselected = selected.Contains(row.Item.Item);
            if (e.Button == MouseButtons.Right)
            {
                // A right click keeps an existing selection, so a context action applies to all
                // selected items.
                if (!wasselected)
                    ClickSelect(row, Keys.None);
                return;
            }
            if (e.Button != MouseButtons.Left)
                return;
            // Pressing an already selected item in a multi-selection keeps the selection, so it
            // can all be dragged. OnMouseUp narrows it to this row if no drag starts.
            if (wasselected && selected.Count > 1 && ModifierKeys == Keys.None)
                dragpending = true;
            else
                ClickSelect(row, ModifierKeys);
            // With Shift or Ctrl held the click only changes the selection: no link, edit or drag.
            if (ModifierKeys != Keys.None)
                return;
            if (ClickLink(row, e.Location))
                return;
            if (column >= 0 && e.Clicks == 1)
            {
                GridListColumn col = columns[column];
                GridListItemValue value = ValueOf(row, col);
                // A cell acts on the first click only if its row was already selected, there is no
                // project, or checkcheckboxonclick is set. Otherwise the first click just selects.
                bool direct = wasselected || project == null || checkcheckboxonclick;
                if (value != null && value.Editable && IsCheck(col.DisplayType) && direct)
                {
                    // With checkcheckboxonclick a click anywhere in the cell flips it; otherwise
                    // only a hit inside the box does. Either way a check cell starts no drag.
                    if (CheckBounds(CellBounds(row, column)).Contains(e.Location) || checkcheckboxonclick)
                        SetValue(row.Item.Item, value, !Convert.ToBoolean(value.Value ?? false));
                    return;
                }
                // Without direct, an editable cell still opens when its button is clicked.
                if (value != null && value.Editable && IsEditable(col.DisplayType)
                    && (direct || (col.HasButton && ButtonBounds(CellBounds(row, column)).Contains(e.Location))))
                {
                    BeginEdit(row, column, -1, 0);
                    return;
                }
            }
            if (allowdragdrop)
            {
                // The drag distance in OnMouseMove is measured from here.
                dragstart = e.Location;
                dragpending = true;
            }
        }

        /// <summary>Tells the row's item when one of its links is at the point.</summary>
        private bool ClickLink(GridListRow row, Point p)
        {
            foreach (GridListLinkArea link in row.Links)
            {
                if (link.Bounds.Contains(p))
                {
                    // Only the first link under the point is reported, and true stops further
                    // click handling.
                    row.Item.Item.OnItemEvent(link.Value, GridListItemEvent.Clicked, link.ID);
                    return true;
                }
            }
            return false;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Moves with no pending left-button drag of a non-empty selection are ignored.
            if (!dragpending || !allowdragdrop || e.Button != MouseButtons.Left || selected.Count == 0)
                return;
            Size drag = SystemInformation.DragSize;
            // A drag starts once either axis moves at least the system drag size: with 4 by 4,
            // moving from (10,10) to (14,10) starts it, and to (13,12) does not.
            if (Math.Abs(e.X - dragstart.X) < drag.Width && Math.Abs(e.Y - dragstart.Y) < drag.Height)
                return;
            dragpending = false;
            // The selection is offered under the full name of GridListItemCollection, the only
            // format OnDragOver and OnDragDrop accept. The call returns when the drag ends, and
            // then the indicator is cleared.
            DoDragDrop(new DataObject(typeof(GridListItemCollection).FullName, SelectedItems), DragDropEffects.Move);
            dropindicator = -1;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // inmouseup is true only while this handler runs, and the finally resets it even if a
            // handler throws.
            inmouseup = true;
            try
            {
                // A press that deferred its selection and never became a drag now narrows the
                // selection to the released row.
                if (dragpending && e.Button == MouseButtons.Left && ModifierKeys == Keys.None)
                {
                    GridListRow row = RowAt(e.Location);
                    if (row != null && row.Item != null && selected.Count > 1)
                        ClickSelect(row, Keys.None);
                }
                dragpending = false;
                base.OnMouseUp(e);
            }
            finally
            {
                inmouseup = false;
            }
        }

        /// <summary>Where dragged rows would go: the group and the index among its items.</summary>
        private bool DropTarget(Point client, out IGridListGroup target, out int index, out int indicator)
        {
            target = null;
            index = 0;
            indicator = -1;
            GridListRow row = RowAt(client);
            if (row == null)
            {
                // Below the last row a drop goes after the last row. Above the content there is no
                // target.
                if (rows.Count == 0 || client.Y < ContentTop)
                    return false;
                row = (GridListRow)rows[rows.Count - 1];
            }
            target = row.Group;
            // When lastgrouplocked is set and there is a project, nothing can be dropped into the
            // last group.
            if (lastgrouplocked && project != null && row.GroupIndex == Groups.Length - 1)
                return false;
            // On a header or new-item row, items go to index 0 of that row's group, and the
            // indicator sits under the row.
            if (row.IsHeader || row.Item == null)
            {
                indicator = row.Top + row.Height;
                return true;
            }
            Rectangle r = RowBounds(row);
            // The upper half of a row inserts before its item and the lower half after it.
            bool after = client.Y > r.Top + r.Height / 2;
            int modelindex = ModelOrder(target).IndexOf(row.Item.Item);
            index = modelindex + (after ? 1 : 0);
            // Selected items ahead of the index are removed before insertion, so each lowers it.
            // For example, with A B C D and A, B selected, the lower half of C gives 3, then 2,
            // then 1, which is after C in C D.
            foreach (IGridListItem item in selected)
            {
                int i = ModelOrder(target).IndexOf(item);
                if (i >= 0 && i < index)
                    index--;
            }
            // The indicator is a content y coordinate for drawing the drop line.
            indicator = after ? row.Top + row.Height : row.Top;
            return true;
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            IGridListGroup target;
            int index, indicator;
            if (drgevent.Data.GetDataPresent(typeof(GridListItemCollection).FullName)
                && DropTarget(PointToClient(new Point(drgevent.X, drgevent.Y)), out target, out index, out indicator))
            {
                drgevent.Effect = DragDropEffects.Move;
                // Repainting happens only when the line moves, not on every drag-over event.
                if (dropindicator != indicator)
                {
                    dropindicator = indicator;
                    Invalidate();
                }
            }
            else
            {
                drgevent.Effect = DragDropEffects.None;
            }
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            dropindicator = -1;
            Invalidate();
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            dropindicator = -1;
            IGridListGroup target;
            int index, indicator;
            if (!drgevent.Data.GetDataPresent(typeof(GridListItemCollection).FullName)
                || !DropTarget(PointToClient(new Point(drgevent.X, drgevent.Y)), out target, out index, out indicator))
                return;
            System.Collections.ArrayList items = new System.Collections.ArrayList();
            IGridListGroup source = null;
            // Items are moved in display order, so their relative order survives the move.
            foreach (IGridListItem item in ModelOrderOfSelection(out source))
                items.Add(item);
            if (items.Count == 0)
                return;
            // MoveBeginning is raised before any item moves.
            if (MoveBeginning != null)
                MoveBeginning(this, EventArgs.Empty);
            MoveItemsTo(items, target, index);
            // The moved items become the selection, and the target group becomes the selected
            // group.
            selected.Clear();
            selected.AddRange(items);
            selectedgroup = target;
            OnSelectedItemChanged(EventArgs.Empty);
        }

        /// <summary>The selected items in display order.</summary>
        private System.Collections.ArrayList ModelOrderOfSelection(out IGridListGroup first)
        {
            first = null;
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            foreach (GridListRow row in rows)
            {
                if (row.Item != null && selected.Contains(row.Item.Item))
                {
                    // first receives the group of the topmost selected row.
                    if (first == null)
                        first = row.Group;
                    list.Add(row.Item.Item);
                }
            }
            return list;
        }

        #endregion

        #region Keyboard

        protected override bool IsInputKey(Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            // Making these input keys lets OnKeyDown receive them instead of the form using them
            // for focus moves.
            if (key == Keys.Up || key == Keys.Down || key == Keys.Home || key == Keys.End)
                return true;
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // While an editor is open its own handlers get the keys, and the grid ignores them.
            if (e.Handled || editor != null)
                return;
            switch (e.KeyCode)
            {
                case Keys.Delete:
                    // Delete only raises DeletePressed; removing anything is left to its handlers.
                    if (DeletePressed != null)
                        DeletePressed(this, EventArgs.Empty);
                    e.Handled = true;
                    break;
                case Keys.Up:
                case Keys.Down:
                case Keys.Home:
                case Keys.End:
                    MoveFocus(e.KeyCode, e.Modifiers);
                    e.Handled = true;
                    break;
                case Keys.F2:
                    // F2 edits the selected item's first editable column with all text selected.
                    // Without a selected item it edits the selected group's title, if allowed.
                    if (selected.Count > 0)
                        EditSelectedItem(null, -1, 0);
                    else if (selectedgroup != null && project != null && editablegroupheaders)
                        EditSelectedGroupHeader();
                    e.Handled = true;
                    break;
                // Space flips the first visible editable check box of the selected item.
                case Keys.Space:
                    ToggleSelectedCheck();
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>Selects the row (item or group header) above or below the current one.</summary>
        private void MoveFocus(Keys key, Keys modifiers)
        {
            if (rows.Count == 0)
                return;
            // Navigation starts from the anchor or selected item's row, otherwise the selected
            // group's header. With neither, current stays -1, so Down goes to row 0 and Up finds
            // nothing.
            int current = -1;
            GridListItem focus = Wrapper(anchor ?? SelectedItem);
            if (focus != null && focus.Row != null)
                current = rows.IndexOf(focus.Row);
            else if (selectedgroup != null)
            {
                for (int i = 0; i < rows.Count && current < 0; i++)
                {
                    GridListRow r = (GridListRow)rows[i];
                    if (r.IsHeader && r.Group == selectedgroup)
                        current = i;
                }
            }
            // Home and End jump to the ends, and Up and Down move one row.
            int next = key == Keys.Home ? 0 : key == Keys.End ? rows.Count - 1 : key == Keys.Up ? current - 1 : current + 1;
            int step = key == Keys.Up || key == Keys.End ? -1 : 1;
            // New-item rows are skipped in the direction of travel. With header, item, new-item
            // row and header2, Down from the item lands on header2 and selects that group.
            while (next >= 0 && next < rows.Count && !((GridListRow)rows[next]).IsHeader && ((GridListRow)rows[next]).Item == null)
                next += step;
            if (next < 0 || next >= rows.Count)
                return;
            GridListRow row = (GridListRow)rows[next];
            if (row.IsHeader)
                SelectedGroup = row.Group;
            else
            {
                // Only Shift is passed on, so Ctrl with an arrow key moves the selection as if no
                // modifier were held.
                ClickSelect(row, modifiers & Keys.Shift);
                EnsureVisible(row.Item.Item);
            }
        }

        private void ToggleSelectedCheck()
        {
            IGridListItem item = SelectedItem;
            if (item == null || columns == null)
                return;
            GridListItem wrapper = Wrapper(item);
            if (wrapper == null || wrapper.Row == null)
                return;
            // Only the first visible, editable check column is toggled.
            foreach (GridListColumn column in columns)
            {
                GridListItemValue value = ValueOf(wrapper.Row, column);
                if (column.Visible && IsCheck(column.DisplayType) && value != null && value.Editable)
                {
                    SetValue(item, value, !Convert.ToBoolean(value.Value ?? false));
                    return;
                }
            }
        }

        #endregion

        #region Editing

        private int FirstEditableColumn(int preferred)
        {
            if (columns == null)
                return -1;
            // The preferred column is used only if it is visible and editable; otherwise the first
            // such column is used, or -1 if there is none.
            if (preferred >= 0 && columns[preferred].Visible && IsEditable(columns[preferred].DisplayType))
                return preferred;
            for (int i = 0; i < columns.Length; i++)
            {
                if (columns[i].Visible && IsEditable(columns[i].DisplayType))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Edits the cell of the selected item in the column of dataID (null for the first
        /// editable column), selecting length characters from begin (begin -1 selects all).
        /// </summary>
        public void EditSelectedItem(string dataID, int begin, int length)
        {
            GridListItem wrapper = Wrapper(SelectedItem);
            if (wrapper == null || wrapper.Row == null || columns == null)
                return;
            int column = -1;
            for (int i = 0; i < columns.Length && column < 0; i++)
            {
                // A dataID match also requires the column to be visible. If nothing matches,
                // column stays -1 and BeginEdit does nothing.
                if (columns[i].Visible && (dataID == null ? IsEditable(columns[i].DisplayType) : columns[i].DataID == dataID))
                    column = i;
            }
            // The row is scrolled into view before the editor is placed over its cell.
            EnsureVisible(wrapper.Item);
            BeginEdit(wrapper.Row, column, begin, length);
        }

        /// <summary>Edits the title of the selected group in its header.</summary>
        public void EditSelectedGroupHeader()
        {
            if (selectedgroup == null)
                return;
            foreach (GridListRow row in rows)
            {
                if (row.IsHeader && row.Group == selectedgroup)
                {
                    // Any open edit is kept before the header editor replaces it.
                    CommitEdit();
                    Rectangle r = RowBounds(row);
                    Rectangle glyph = GlyphBounds(r);
                    TextBoxBase box = NewTextBox(selectedgroup.Title, 0);
                    // The title box starts right of the expand glyph and takes half the row's
                    // width.
                    ShowEditor(box, new Rectangle(glyph.Right + 4, r.Top + 2, r.Width / 2, r.Height - 4));
                    box.SelectAll();
                    // editcolumn stays -1, and editingheader makes CommitEdit treat the text as
                    // the group's title.
                    editrow = row;
                    editingheader = true;
                    return;
                }
            }
        }

        private void BeginEdit(GridListRow row, int column, int begin, int length)
        {
            if (row == null || column < 0 || columns == null)
                return;
            GridListColumn col = columns[column];
            // Rows with no item need a group, because committing adds the new item to it.
            if (!IsEditable(col.DisplayType) || (row.Item == null && (row.Group == null)))
                return;
            GridListItemValue value = ValueOf(row, col);
            // Item rows open only where a value exists and is editable; the new-item row needs
            // neither.
            if (row.Item != null && (value == null || !value.Editable))
                return;
            Rectangle cell = CellBounds(row, column);
            // Values with ComboValues get a drop-down list that opens immediately. Picking an
            // entry commits once that event has finished.
            if (value != null && value.ComboValues != null)
            {
                ComboBox combo = new ComboBox();
                combo.DropDownStyle = ComboBoxStyle.DropDownList;
                combo.Items.AddRange(value.ComboValues);
                combo.SelectedItem = value.Value;
                combo.SelectionChangeCommitted += delegate { CommitLater(combo); };
                ShowEditor(combo, cell);
                combo.DroppedDown = true;
            }
            else
            {
                TextBoxBase box = NewTextBox(DisplayText(value), col.MaxTextLength);
                // The text box is inset one pixel inside the cell.
                ShowEditor(box, new Rectangle(cell.Left + 1, cell.Top + 1, cell.Width - 2, cell.Height - 2));
                // begin is limited to the text length and length to zero or more; begin 10 on
                // "hello" puts the caret at 5.
                if (begin >= 0)
                    box.Select(Math.Min(begin, box.TextLength), Math.Max(0, length));
                else
                    box.SelectAll();
            }
            // Set after the editor is shown, so CommitEdit knows which cell the text belongs to.
            editrow = row;
            editcolumn = column;
            editingheader = false;
        }

        /// <summary>The cell editor: one that marks mistakes as they are typed while the grid has a SpellChecker.</summary>
        private TextBoxBase NewTextBox(string text, int maxLength)
        {
            TextBoxBase box = new TextBox();
            // With a spell checker, a single-line checking box is used instead of the plain one.
            if (spellchecker != null)
                box = new Spelling.TextBoxEx() { Multiline = false, SpellChecker = spellchecker };
            box.BorderStyle = BorderStyle.FixedSingle;
            box.Font = appearance.ItemFont;
            box.Text = text;
            if (maxLength > 0)
                box.MaxLength = maxLength;
            box.KeyDown += new KeyEventHandler(editor_KeyDown);
            box.PreviewKeyDown += new PreviewKeyDownEventHandler(editor_PreviewKeyDown);
            return box;
        }

        /// <summary>Enter and Escape end the cell's edit instead of pressing the window's OK or Cancel button.</summary>
        private static void editor_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
                e.IsInputKey = true;
        }

        private void ShowEditor(Control control, Rectangle bounds)
        {
            editor = control;
            control.Bounds = bounds;
            // Losing focus commits the edit through CommitLater.
            control.Leave += new EventHandler(editor_Leave);
            // The editor becomes a child of the grid and is brought to the front, so it covers the
            // painted cell and takes the typing.
            Controls.Add(control);
            control.BringToFront();
            control.Focus();
        }

        private void editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
            {
                // Suppressing the key press keeps the Enter or Escape character out of the editor.
                e.Handled = e.SuppressKeyPress = true;
                Control which = (Control)sender;
                bool keep = e.KeyCode == Keys.Enter;
                // The close is deferred so the editor is not disposed inside its own KeyDown.
                // Enter keeps the text and Escape drops it, and then the grid takes the focus
                // back.
                BeginInvoke(new MethodInvoker(delegate
                {
                    // If this editor was already closed or replaced, for example by a Leave
                    // commit, nothing happens.
                    if (editor != which)
                        return;
                    if (keep)
                        CommitEdit();
                    else
                        CancelEdit();
                    Focus();
                }));
            }
            else if (!overrideundoredo && e.Control && (e.KeyCode == Keys.Z || e.KeyCode == Keys.Y))
            {
                CommitLater((Control)sender);
            }
        }

        private void editor_Leave(object sender, EventArgs e)
        {
            CommitLater((Control)sender);
        }

        /// <summary>Commits the editor once its own event is over, unless another edit began.</summary>
        private void CommitLater(Control which)
        {
            // BeginInvoke needs a window handle; without one the deferred commit is not queued at
            // all. The identity check drops it if another editor opened meanwhile.
            if (IsHandleCreated)
                BeginInvoke(new MethodInvoker(delegate { if (editor == which) CommitEdit(); }));
        }

        /// <summary>Ends the editing of a cell or group title, keeping what was typed.</summary>
        public void CommitEdit()
        {
            if (editor == null)
                return;
            // The state and text are copied first, because CloseEditor clears the fields and
            // disposes the control.
            Control control = editor;
            GridListRow row = editrow;
            int column = editcolumn;
            bool header = editingheader;
            object picked = control is ComboBox ? ((ComboBox)control).SelectedItem : null;
            string text = control.Text;
            CloseEditor();
            if (header)
            {
                // Blank or unchanged titles are ignored.
                if (text.Trim().Length > 0 && text != row.Group.Title)
                {
                    row.Group.Title = text;
                    Invalidate();
                }
                return;
            }
            GridListColumn col = columns[column];
            if (row.Item == null)
            {
                // Leaving the new-item row empty adds nothing.
                if (text.Length == 0)
                    return;
                IGridListItem added = row.Group.AddItem();
                if (added != null)
                {
                    GridListItemValues values = added.Values;
                    // The typed text goes into the column's value of the new item when it has one.
                    // The grid is then rebuilt and the new item selected.
                    GridListItemValue value = values == null ? null : values[col.DataID];
                    if (value != null)
                        SetValue(added, value, NewValue(col, value, text, picked));
                    UpdateGrid();
                    SelectedItem = added;
                }
                return;
            }
            IGridListItem item = row.Item.Item;
            GridListItemValue current = ValueOf(row, col);
            if (current == null)
                return;
            // With DeleteItemOnNull, emptying the text removes the item; an entry picked from a
            // combo never does.
            if (text.Length == 0 && col.DeleteItemOnNull && picked == null)
            {
                row.Group.RemoveItem(item);
                UpdateGrid();
                return;
            }
            object newvalue = NewValue(col, current, text, picked);
            // ValueChanged is raised only when the value actually changes.
            if (!Equals(newvalue, current.Value))
                SetValue(item, current, newvalue);
        }

        /// <summary>Ends the editing of a cell without keeping what was typed.</summary>
        private void CancelEdit()
        {
            if (editor != null)
                CloseEditor();
        }

        private void CloseEditor()
        {
            Control control = editor;
            // The fields are cleared before the control is removed, so a deferred commit sees the
            // editor is gone.
            editor = null;
            editrow = null;
            editcolumn = -1;
            // Leave is unhooked before removal and disposal, so losing focus now cannot queue
            // another commit.
            control.Leave -= new EventHandler(editor_Leave);
            Controls.Remove(control);
            control.Dispose();
        }

        /// <summary>The value typed into a cell, in the type its column holds.</summary>
        private static object NewValue(GridListColumn column, GridListItemValue value, string text, object picked)
        {
            // An entry picked from a combo is used as it is.
            if (picked != null)
                return picked;
            object old = value.Value;
            switch (column.DisplayType)
            {
                case GridListItemDisplayType.Integer:
                case GridListItemDisplayType.Number:
                    float whole;
                    // The text is parsed in the current culture and rounded half to even: with a
                    // period separator, "2.5" gives 2, "3.5" gives 4, and "abc" keeps the old
                    // value.
                    if (float.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out whole))
                        return (int)Math.Round(whole);
                    return old;
                case GridListItemDisplayType.Decimal:
                    float number;
                    // Decimal columns keep the parsed float, or the old value when parsing fails.
                    if (float.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
                        return number;
                    return old;
                default:
                    string s = old as string;
                    // If the old value is rich text and its plain text is unchanged, the
                    // formatting is kept; otherwise ReplaceRtfText builds the new value.
                    if (s != null && s.StartsWith(@"{\rtf"))
                        return PlainText(s) == text ? s : ReplaceRtfText(s, text);
                    return text;
            }
        }

        /// <summary>Stores a new value and tells its item.</summary>
        private void SetValue(IGridListItem item, GridListItemValue value, object newValue)
        {
            value.Value = newValue;
            item.OnItemEvent(value, GridListItemEvent.ValueChanged);
            GridListItem wrapper = Wrapper(item);
            // Only the item's own row is repainted.
            if (wrapper != null && wrapper.Row != null)
                wrapper.Row.Invalidate();
        }

        #endregion
    }
}
