// Stand-in for the engine's Monosyne.MVC.AbstractTableModel: the data behind a table or list view, cell by cell;
// a change of rows or data is told to the views through DataChanged.
using System;

namespace Monosyne.MVC
{
    public abstract class AbstractTableModel
    {
        /// <summary>Raised with the first and the last cell that changed, and the role of the data changed.</summary>
        public event Action<Index, Index, int> DataChanged;

        public abstract int RowsCount { get; }

        public abstract int ColumnsCount { get; }

        public abstract object Data(Index index);

        public virtual bool SetData(Index index, object data) => false;

        public Index CreateIndex(int row, int column) => new Index(this, row, column);

        public bool InsertRow(int position) => InsertRows(position, 1);

        public bool InsertRows(int position, int count)
        {
            if (!DoInsertRows(position, count)) return false;
            Invalidate(position);
            return true;
        }

        public bool RemoveRow(int position)
        {
            if (!DoRemoveRows(position, 1)) return false;
            Invalidate(position);
            return true;
        }

        /// <summary>Tells the views that every row from the given one on has changed.</summary>
        public void Invalidate(int fromRow)
        {
            OnDataChanged(CreateIndex(fromRow, 0), CreateIndex(System.Math.Max(fromRow, RowsCount - 1), System.Math.Max(0, ColumnsCount - 1)));
        }

        protected virtual bool DoInsertRows(int startRow, int count) => false;

        protected virtual bool DoRemoveRows(int startRow, int count) => false;

        protected void OnDataChanged(Index from, Index to, int role = 0) => DataChanged?.Invoke(from, to, role);
    }
}
