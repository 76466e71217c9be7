using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace Slots.Common.ShiftedCounter
{
    /// <summary>
    /// A counter that shows an amount (with thousands separators) one symbol a cell, the cells taken from a
    /// fixed pool of texts. A new amount rolls in: from the first symbol that changes, the new cells come up
    /// from below while the old ones leave upwards. The line is right-aligned in its holder and shrinks to fit
    /// its width.
    /// </summary>
    public class LineCells
    {
        protected readonly Size _holderSize;
        protected readonly Size _cellSize;
        protected List<Cell> _activeCells = new List<Cell>();

        private readonly int _shiftDuration;
        private readonly CellPropsProvider _cellPropsProvider;
        private readonly Queue<Cell> _freeCells;

        public LineCells(Size holderSize, Size cellSize, int shiftDuration, IEnumerable<GameComponent> availableTexts,
            CellPropsProvider cellPropsProvider)
        {
            _holderSize = holderSize;
            _cellSize = cellSize;
            _shiftDuration = shiftDuration;
            _cellPropsProvider = cellPropsProvider;
            _freeCells = new Queue<Cell>(availableTexts.Select(t => new Cell((AbstractTextRendererNode) t)));
            foreach (var cell in _freeCells)
            {
                cell.Visible = false;
            }
        }

        /// <summary>Whether a line that does not fit is shrunk in height as well as in width.</summary>
        protected virtual bool IsUseYScale => false;

        /// <summary>The amount shown (or being rolled in).</summary>
        public double Value { get; private set; }

        /// <summary>Shows the amount at once.</summary>
        public void Initialize(double value)
        {
            foreach (var cell in _activeCells)
            {
                Release(cell);
            }

            _activeCells = BuildLine(ToSymbols(value), new List<Cell>(), 0);
            Value = value;
        }

        /// <summary>An action that rolls the amount in over the shift duration; the line changes when it begins
        /// and stands at the amount once it is done, also when it is ended early.</summary>
        public AbstractIntervalAction GetShiftAction(double value)
        {
            var leaving = new List<Cell>();
            var coming = new List<Cell>();
            float rowY = 0, oldRowY = 0, height = 0;
            var action = new InterpolateIntervalAction<float>()
                .WithParameters(_shiftDuration, 0f, 1f, (from, to, amount) => from + (to - from) * amount);
            action.Beginning += () =>
            {
                var symbols = ToSymbols(value);
                var oldCells = _activeCells;
                oldRowY = oldCells.Count > 0 ? oldCells[0].Position.Y : 0;
                var kept = symbols.Length == oldCells.Count
                    ? Enumerable.Range(0, symbols.Length).TakeWhile(i => oldCells[i].Symbol == symbols[i]).Count()
                    : 0;
                _activeCells = BuildLine(symbols, oldCells, kept);
                Value = value;
                rowY = _activeCells.Count > 0 ? _activeCells[0].Position.Y : 0;
                height = GetNewPositionHeight();
                leaving.AddRange(oldCells.Skip(kept));
                coming.AddRange(_activeCells.Skip(kept));
            };
            action.ValueChange += t =>
            {
                foreach (var cell in coming)
                {
                    cell.Position = new Vector2D(cell.Position.X, rowY + height * (1 - t));
                }

                foreach (var cell in leaving)
                {
                    cell.Position = new Vector2D(cell.Position.X, oldRowY - height * t);
                }
            };
            action.Done += () =>
            {
                foreach (var cell in leaving)
                {
                    Release(cell);
                }

                coming.SetPositionY(rowY);
            };
            return action;
        }

        /// <summary>Puts the line at the middle of the holder's height.</summary>
        protected virtual void CenterVertically()
        {
            var scale = IsUseYScale ? _activeCells.GetCellsScale(_holderSize.Width) : 1f;
            _activeCells.SetPositionY((_holderSize.Height - _cellSize.Height * scale) / 2f);
        }

        /// <summary>How far below the line a new cell starts (and how far up an old one leaves).</summary>
        protected virtual int GetNewPositionHeight()
        {
            return _cellSize.Height;
        }

        /// <summary>Where the line of the (scaled) width starts in the holder.</summary>
        protected virtual float GetStartX(float lineWidth)
        {
            return _holderSize.Width - lineWidth;
        }

        private List<Cell> BuildLine(string symbols, List<Cell> oldCells, int kept)
        {
            var cells = oldCells.Take(kept).ToList();
            for (var i = kept; i < symbols.Length; i++)
            {
                var cell = _freeCells.Dequeue();
                cell.Show(symbols[i], _cellPropsProvider.GetCellWidth(symbols[i], _cellSize.Width));
                cells.Add(cell);
            }

            var scale = cells.GetCellsScale(_holderSize.Width);
            cells.SetPositionsX(GetStartX(cells.GetCellsWidth() * scale), new Vector2D(scale, IsUseYScale ? scale : 1f));
            _activeCells = cells;
            CenterVertically();
            return cells;
        }

        private void Release(Cell cell)
        {
            cell.Visible = false;
            _freeCells.Enqueue(cell);
        }

        private static string ToSymbols(double value) => value.ToCommaSeparatedString();
    }
}
