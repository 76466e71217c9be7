using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne;

namespace Slots.Common.ShiftedCounter
{
    public static class CellsListExt
    {
        /// <summary>The width of the line at full size.</summary>
        public static float GetCellsWidth(this IList<Cell> cells) => cells.Sum(c => c.Width);

        /// <summary>The scale that fits the line into the width: 1 when it fits, e.g. 0.5 for a line of 200 in 100.</summary>
        public static float GetCellsScale(this IList<Cell> cells, float holderWidth)
        {
            var width = cells.GetCellsWidth();
            return width > holderWidth ? holderWidth / width : 1f;
        }

        public static void SetPositionY(this IList<Cell> cells, float y)
        {
            foreach (var cell in cells)
            {
                cell.Position = new Vector2D(cell.Position.X, y);
            }
        }

        /// <summary>Puts the cells side by side from x, each scaled.</summary>
        public static void SetPositionsX(this IList<Cell> cells, float x, Vector2D scale)
        {
            foreach (var cell in cells)
            {
                cell.Scale = scale;
                cell.Position = new Vector2D(x, cell.Position.Y);
                x += cell.Width * scale.X;
            }
        }
    }
}
