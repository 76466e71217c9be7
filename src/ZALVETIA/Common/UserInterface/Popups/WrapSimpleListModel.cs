/*
 * Adapts a flat list to a table model by splitting it into rows with a fixed column count, copying
 * the rows once at construction. Data reads one cell and DoRemoveRows drops whole rows. Invalidate
 * raises a change for one index, and enumeration flattens the rows back into their original order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Monosyne.MVC;

namespace ZALVETIA.Common.UserInterface.Popups
{
    public class WrapSimpleListModel<T> : AbstractTableModel, IEnumerable<T>
    {
        private readonly int _columns;
        private readonly List<IEnumerable<T>> _dataList;

        public override int RowsCount => _dataList.Count;
        public override int ColumnsCount => _columns;

        public WrapSimpleListModel(IList<T> dataList, int columns)
        {
            _columns = columns;
            _dataList = SplitEnumerable(dataList, columns).ToList();
        }

        public override object Data(Index index)
        {
            var row = _dataList[index.Row].ToList();
            // A short last row has no cell past its end. With 5 items in 2 columns, row 2 holds
            // one item, so column 1 returns null.
            return row.Count <= index.Column ? null : (object) row[index.Column];
        }

        protected override bool DoRemoveRows(int startRow, int count)
        {
            if (count == 0 || startRow < 0 || startRow + count > RowsCount)
                return false;
            _dataList.RemoveRange(startRow, count);
            return true;
        }

        public void Invalidate(Index index)
        {
            OnDataChanged(index, index);
        }

        public static IEnumerable<IEnumerable<T0>> SplitEnumerable<T0>(IEnumerable<T0> enumerable, int groupSize)
        {
            var list = new List<T0>(groupSize);
            foreach (var elem in enumerable)
            {
                list.Add(elem);
                // With groupSize 0 no row ever fills, so every item ends up in one trailing row.
                if (list.Count != groupSize) continue;
                yield return list;
                list = new List<T0>(groupSize);
            }

            if (list.Count != 0)
                yield return list;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _dataList.SelectMany(enumerable => enumerable).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
