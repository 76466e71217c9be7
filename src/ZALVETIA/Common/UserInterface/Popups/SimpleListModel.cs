/*
 * A one-column table model backed by its own List<T>. The public helpers add rows through the base
 * InsertRows or InsertRow and then fill them with SetData, while DoInsertRows and DoRemoveRows
 * change the list itself. Update and Invalidate raise change notifications for views.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Monosyne.MVC;
using Index = Monosyne.MVC.Index;

namespace ZALVETIA.Common.UserInterface.Popups
{
    public class SimpleListModel<T> : AbstractTableModel, IEnumerable<T>
    {
        private List<T> _dataList;

        public SimpleListModel(IEnumerable<T> dataList)
        {
            // Copies the sequence, so later changes to the source do not affect the model.
            _dataList = new List<T>(dataList);
        }

        public void Update(IEnumerable<T> dataList)
        {
            _dataList = new List<T>(dataList);
            Invalidate(0);
        }

        public override int RowsCount => _dataList.Count;
        public override int ColumnsCount => 1;

        public void InsertRange(int position, IList<T> dataList)
        {
            // When InsertRows reports failure, nothing is written; otherwise row position + i
            // receives dataList[i].
            if (!InsertRows(position, dataList.Count))
            {
                return;
            }

            for (int i = 0; i < dataList.Count; ++i)
            {
                SetData(CreateIndex(position + i, 0), dataList[i]);
            }
        }
        public void InsertData(int position, T data)
        {
            if (InsertRow(position))
            {
                SetData(CreateIndex(position, 0), data);
            }
        }

        public bool RemoveData(T data)
        {
            // Returns true whether or not the item was present; only the first equal item is
            // removed.
            if (_dataList.IndexOf(data) < 0)
            {
                return true;
            }

            var index = GetIndexByData(data);
            var position = index.Row;
            RemoveRow(position);
            return true;
        }

        protected override bool DoInsertRows(int startRow, int count)
        {
            // Rejects an empty count, a negative start or a start past the end; startRow equal to
            // RowsCount appends. Example: with 3 rows, startRow 3 and count 2, default(T)
            // placeholders go in at rows 3 and 4, to be filled by SetData.
            if (count == 0 ||
                startRow < 0 ||
                startRow > RowsCount)
            {
                return false;
            }

            _dataList.InsertRange(startRow, Enumerable.Repeat(default(T), count));
            return true;
        }

        protected override bool DoRemoveRows(int startRow, int count)
        {
            if (count == 0 ||
                startRow < 0 ||
                startRow > RowsCount)
            {
                return false;
            }

            // The range must lie inside the list, since List.RemoveRange throws otherwise.
            _dataList.RemoveRange(startRow, count);
            return true;
        }

        public override bool SetData(Index index, object data)
        {
            if (index.Row < 0 || index.Row >= RowsCount)
                return false;

            // A value of another type makes this cast throw.
            _dataList[index.Row] = (T) data;
            return true;
        }

        public override object Data(Index index)
        {
            // Unlike SetData, which returns false, out-of-range reads throw
            // InvalidOperationException.
            if (index.Column != 0)
            {
                throw new InvalidOperationException(
                    "Simple list model works as table with single layer and single column");
            }

            if (index.Row < 0 || index.Row >= _dataList.Count)
            {
                throw new InvalidOperationException($"Row index={index.Row}, _dataList.Count={_dataList.Count}");
            }

            return _dataList[index.Row];
        }

        public Index GetIndexByData(T data)
        {
            var rowindex = _dataList.IndexOf(data);
            if (rowindex >= 0)
              return new Index(this, rowindex, 0);

            // A missing item yields a default Index, not null.
            return new Index();
        }

        public Index? GetLastIndexByCondition(Predicate<T> func)
        {
            var rowIndex = _dataList.FindLastIndex(func);
            if (rowIndex >= 0)
            {
                return new Index(this, rowIndex, 0);
            }

            return null;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _dataList.GetEnumerator();
        }

        public void Invalidate(Index index)
        {
            // The same index is passed as both start and end, so only that one row is reported as
            // changed.
            OnDataChanged(index, index, 0);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Sort()
        {
            // Uses T's default comparer and raises no change notification, so callers refresh
            // views themselves.
            _dataList.Sort();
        }
    }

}
