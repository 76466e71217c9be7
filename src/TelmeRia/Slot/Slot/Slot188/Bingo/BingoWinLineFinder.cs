/*
 * Picks the cells to highlight from a square ticket's crossed cells. Line indices count columns
 * first, then rows, then the main diagonal and the anti-diagonal. GetWinLineIndex finds the first
 * full line and SetWinLineCells turns it back into positions. A ticket with no full line falls
 * back to its first instant cell.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Ext;
using Slots.Common.API.Model.Machine.Features;

namespace TelmeRia.Slot.Slot.Slot188.Bingo
{ 
    internal class BingoWinLineFinder
    {
        private readonly int _cellPerLine;
        private readonly string _instantType;

        public BingoWinLineFinder(int cellPerLine, string instantType)
        {
            _cellPerLine = cellPerLine;
            _instantType = instantType;
        }

        /// <summary>
        /// Returns no positions for null or empty input, every position of a full line, or a single
        /// instant position.
        /// </summary>
        public List<int> GetWinLineCells(IList<BingoCell> cells)
        {
            if (cells.IsNullOrEmpty()) return new List<int>();

            var index = GetWinLineIndex(cells);
            if (index == -1) 
                return SetWinInstantCells(cells, _instantType);
            
            return SetWinLineCells(index);
        }

        /// <summary>
        /// With five cells per line, index 2 is column 2 and gives 2, 7, 12, 17, 22. Index 7 is row
        /// 2 and gives 10 to 14. Index 10 gives 0, 6, 12, 18, 24, and index 11 gives 4, 8, 12, 16,
        /// 20.
        /// </summary>
        private List<int> SetWinLineCells(int winLineIndex)
        {
            var positions = new List<int>();
            var position = 0;
            for (var i = 0; i < _cellPerLine; i++)
            {
                if (winLineIndex >= 0 && winLineIndex < _cellPerLine)
                    position = _cellPerLine * i + winLineIndex;
                else if (winLineIndex >= _cellPerLine && winLineIndex < _cellPerLine * 2)
                    position = (winLineIndex - _cellPerLine) * _cellPerLine + i;
                else if (winLineIndex == _cellPerLine * 2)
                    position = i * (_cellPerLine + 1);
                else if (winLineIndex == _cellPerLine * 2 + 1)
                    position = (i + 1) * (_cellPerLine - 1);

                positions.Add(position);
            }

            return positions;
        }

        private List<int> SetWinInstantCells(IList<BingoCell> cells, string instantType)
        {
            // Expects a cell whose type matches the instant type exactly, case included, because
            // First throws when there is none.
            var instantPosition = cells.First(p => p.type == instantType).position;
            return new List<int>{instantPosition};
        }

        private int GetWinLineIndex(IList<BingoCell> cells)
        {
            // One counter per column, per row and per diagonal, which makes 12 counters for five
            // cells per line.
            var arraysCount = _cellPerLine * 2 + 2;
            var arraysColumnCounter = new List<int>(Enumerable.Repeat(0, arraysCount));
            var positions = new List<int>();
            foreach (var cell in cells)
                positions.Add(cell.position);

            for (var i = 0; i < positions.Count; i++)
            {
                var verticalIndex = positions[i] % _cellPerLine;
                var horizontalIndex = positions[i] / _cellPerLine;

                arraysColumnCounter[verticalIndex]++;
                arraysColumnCounter[horizontalIndex + _cellPerLine]++;

                // The centre position 12 lies on both diagonals, so it increments both counters.
                if (verticalIndex == horizontalIndex)
                    arraysColumnCounter[cellPerLineStep(2)]++;

                if (verticalIndex + horizontalIndex == _cellPerLine - 1)
                    arraysColumnCounter[cellPerLineStep(2) + 1]++;
            }

            int cellPerLineStep(int value)
            {
                return _cellPerLine * value;
            }

            // The lowest full index is returned, so a complete column wins over a complete row.
            for (var i = 0; i < arraysColumnCounter.Count; i++)
            {
                if (arraysColumnCounter[i] == _cellPerLine) return i;
            }

            return -1;
        }
    }
}
