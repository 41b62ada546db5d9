using System.ComponentModel;

namespace System.Windows.Forms
{
    /// <summary>
    /// A grid bound to an IBindingList whose empty row adds nothing by itself: a value entered
    /// there adds the list's new item with that value, in a row of its own. Mono's grid adds the
    /// new item as soon as the empty row is entered, again each time that row is left, and keeps
    /// them, or cancels it and then fails on it.
    /// </summary>
    public class ListDataGridView : DataGridView
    {
        protected override void OnUserAddedRow(DataGridViewRowEventArgs e) { }

        /// <summary>
        /// A click while another grid edits a cell: Mono makes this grid the form's active control
        /// but leaves the keyboard focus with no control, so the keys typed next went nowhere.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!ContainsFocus)
                Focus();
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Entering the empty row moves the list's position past its end, which Mono clamps to
        /// the last item and then moves the grid there: the grid passes the last item first.
        /// </summary>
        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
        {
            if (rowIndex > 0 && rowIndex == NewRowIndex && CurrentCellAddress.Y != rowIndex - 1 && CurrentCellAddress.Y != rowIndex
                && !base.SetCurrentCellAddressCore(columnIndex, rowIndex - 1, setAnchorCellAddress, validateCurrentCell, throughMouseClick))
            {
                return false;
            }
            return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
        }

        /// <summary>
        /// Mono hands the parsed value of the empty row's cell here.
        /// </summary>
        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            if (e.RowIndex != NewRowIndex || !(DataSource is IBindingList list))
            {
                base.OnCellValidating(e);
                return;
            }
            e.Cancel = true;
            CancelEdit();
            if (Columns[e.ColumnIndex].DataPropertyName != string.Empty && !string.IsNullOrEmpty(Convert.ToString(e.FormattedValue)))
            {
                object item = list.AddNew();
                ((ICancelAddNew)list).EndNew(list.IndexOf(item));
                CurrentCell = this[e.ColumnIndex, list.IndexOf(item)];
                // a value the cell can't take adds nothing
                try { CurrentCell.Value = e.FormattedValue; }
                catch (Exception) { list.Remove(item); }
                Focus();
            }
        }
    }
}
