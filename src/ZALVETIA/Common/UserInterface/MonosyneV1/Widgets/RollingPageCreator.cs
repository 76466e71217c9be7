/*
 * Builds the batch of indices to fetch around a requested one. The batch is the rectangle reaching
 * xGap columns and yGap rows to each side, clipped to the model's grid, and keeps only the indices
 * DataContainer still needs. Trace: row 0, column 3, both gaps 1, in a 5×5 model. Columns run 2..4
 * and rows are clipped to 0..1, so up to six indices come back, including the requested one.
 */
using System;
using Monosyne.Images;
using Monosyne.Utils;
using Monosyne.MVC;
using Index = Monosyne.MVC.Index;
using System.Collections.Generic;

namespace ZALVETIA.Common.UserInterface.MonosyneV1.Widgets
{
    public class RollingPageCreator : IPageCreator
    {
        /// <summary>
        /// Must be set before GetPage runs. CachedLayer assigns itself here.
        /// </summary>
        public IDataConsumer DataContainer { get; set; }

        int xGap;
        int yGap;
  
        public RollingPageCreator(int xGap, int yGap)
        {
            this.xGap = xGap;
            this.yGap = yGap;
        }

        public List<Index> GetPage(Index index)
        {
            var list = new List<Index>();
            
            var column1 = index.Column - xGap;
            // Upper bounds are exclusive, which is why one is added. They are clamped to the
            // model's column and row counts.
            var column2 = index.Column + xGap + 1;
            var row1 = index.Row - yGap;
            var row2 = index.Row + yGap + 1;

            if (column1 < 0) column1 = 0;
            if (row1 < 0) row1 = 0;
            if (column2 > index.Model.ColumnsCount) column2 = index.Model.ColumnsCount;
            if (row2 > index.Model.RowsCount) row2 = index.Model.RowsCount;

            for (int i = column1; i < column2; ++i)
            {
                for (int j = row1; j < row2; ++j)
                {
                    // The constructor takes the row before the column, so j (row) comes before i
                    // (column).
                    var datIndex = new Index(index.Model, j, i);
                    if (DataContainer.NeedData(datIndex))
                    {
                        list.Add(datIndex);
                    }
                }
            }
            return list;
        }

    }
}
