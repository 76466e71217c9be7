/*
 * Lays out a prize amount as a row of single-character text cells and animates changes like an
 * odometer. A new row is built one cell height below, right-aligned to the current row's right
 * edge, and both rows move up together. Cells are dequeued from the _availableCells pool into
 * _activeRowCells while shown. Clear returns them and resets _pointer, the x where the next cell
 * goes. The pool must hold enough cells for both rows during Shift, since Dequeue throws on an
 * empty queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot101.Jackpot
{
    internal class Slot101LineCells
    {
        private readonly List<Slot101SymbolCell> _activeRowCells = new List<Slot101SymbolCell>();
        private readonly Queue<Slot101SymbolCell> _availableCells = new Queue<Slot101SymbolCell>();
        private readonly int _startOffset;
        private readonly CancellationTokenSource _cancellationTokenSource;
        
        private int _pointer;

        public Slot101LineCells(Size cellSize, IEnumerable<BitmapTextNode> availableTexts, CancellationTokenSource cancellationTokenSource)
        {
            _cancellationTokenSource = cancellationTokenSource;
            
            // Rows start one and a half cell widths from the left, so a 40 px cell gives 60.
            _startOffset = (int)(cellSize.Width * 1.5);

            foreach (var textNode in availableTexts)
                _availableCells.Enqueue(new Slot101SymbolCell(textNode, 500));
        }

        public void Update(double prizePool)
        {
            Clear();
            var symbolsString = ToSymbolsString(prizePool);
            // Left to right, each cell is placed at _pointer and advances it by its own width, so
            // punctuation takes half a slot. Afterwards _pointer is the row's right edge.
            for (var i = 0; i < symbolsString.Length; i++)
            {
                var symbol = symbolsString[i];
                var cell = _availableCells.Dequeue();
                cell.Position = new Vector2D(_pointer, 0);
                cell.Text = symbol;
                _activeRowCells.Add(cell);
                _pointer += cell.Size.Width;
            }
        }

        private static string ToSymbolsString(double prizePool) => prizePool.ToCommaSeparatedString();

        public async Task Shift(double nextPrize)
        {
            var nextSymbols = ToSymbolsString(nextPrize);
            // Both start at the current right edge. shiftPointer walks left as the new row is
            // placed, and pointCoord restores the edge after Clear resets _pointer.
            var shiftPointer = _pointer;
            var pointCoord = _pointer;
            var upperCells = new List<Slot101SymbolCell>();
            var belowCells = new List<Slot101SymbolCell>(nextSymbols.Length);
            var shiftType = GetShiftType(nextSymbols.Length);
            var maxShiftCellsCount = GetMaxShiftCellsCount(shiftType, nextSymbols);
            var cellIndex = 0;

            // Placing the new row from its last character keeps it right-aligned, so a longer
            // amount grows to the left.
            for (var i = nextSymbols.Length - 1; i >= 0; i--)
            {
                cellIndex++;
                var cell = _availableCells.Dequeue();
                cell.Text = nextSymbols[i];
                // A Normal shift shows only the rightmost maxShiftCellsCount non-punctuation
                // cells, the ones that change. When the row grows by one or two characters every
                // digit rolls; punctuation shows in a Two shift, and in a One shift only at index
                // 1.
                cell.Visible = shiftType switch
                {
                    ShiftType.Normal => cellIndex <= maxShiftCellsCount && !cell.IsPunctuation,
                    _ => !cell.IsPunctuation || shiftType == ShiftType.Two || i == 1,
                };
                
                shiftPointer -= cell.Size.Width;
                cell.Position = new Vector2D(shiftPointer, cell.Size.Height);
                belowCells.Add(cell);

                // Old cells at the positions that change move up with their replacements.
                // Unchanged old cells stay put while their hidden replacements rise to the same
                // spot.
                if (cellIndex <= maxShiftCellsCount && !_activeRowCells[i].IsPunctuation)
                    upperCells.Add(_activeRowCells[i]);
            }
                
            var tasks = belowCells.Select(cell => cell.ShiftAsync()).ToList();
            tasks.AddRange(upperCells.Select(cell => cell.ShiftAsync()));
            await Task.WhenAll(tasks);

            // If cancelled during the move, both rows are left as they are and no cells go back to
            // the pool.
            if (_cancellationTokenSource.IsCancellationRequested)
                return;
                
            Clear();
            upperCells.Clear();
            
            // Cells were collected right to left. Reversing restores reading order, which
            // GetMaxShiftCellsCount relies on when comparing by index.
            belowCells.Reverse();
            foreach (var cell in belowCells)
            {
                cell.Visible = true;
                _activeRowCells.Add(cell);
            }
            
            _pointer = pointCoord;
        }

        private int GetMaxShiftCellsCount(ShiftType shiftType, string nextSymbols)
        {
            // Counts cells from the first differing character to the row's end: from 1,234 to
            // 1,240 the first difference is at index 3, so 5 - 3 = 2 cells roll. Identical text
            // gives 0, and shift types One and Two always give 0.
            var count = 0;
            if (shiftType == ShiftType.Normal)
            {
                for (var i = 0; i < _activeRowCells.Count; i++)
                {
                    if (_activeRowCells[i].Text == nextSymbols[i]) continue;
                    count = _activeRowCells.Count - i;
                    break;
                }
            }

            return count;
        }

        /// <summary>
        /// Only the change in length picks the type: 99 to 100 is One, a row growing from 3 to 5
        /// characters is Two, and equal lengths or any other difference use Normal.
        /// </summary>
        private ShiftType GetShiftType(int nextRowLength) => (nextRowLength - _activeRowCells.Count) switch
        {
            1 => ShiftType.One,
            2 => ShiftType.Two,
            _ => ShiftType.Normal,
        };

        private void Clear()
        {
            foreach (var cell in _activeRowCells)
            {
                // Returned cells are blanked and moved to the origin before reuse.
                cell.Text = ' ';
                cell.Position = Vector2D.Zero;
                _availableCells.Enqueue(cell);
            }
            _activeRowCells.Clear();
            _pointer = _startOffset;
        }

        private enum ShiftType
        {
            Normal,
            One,
            Two,
        }
    }
}
