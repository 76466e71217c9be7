/*
 * Keeps a grid that eggs from successive spins fill, Tetris-style. For each response, playing
 * icons drop from their reel position to an empty cell further down their column, and full lines
 * are reported and removed. ProcessResponseAsync places the eggs and awaits OnFallingItems, then
 * finds full lines, awaits OnLinesCollected with their contents and only then shifts the field.
 * Reset empties every cell.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot218.EggTetris
{
    public class EggTetris : ITetris
    {
        private ITetrisField _field;
        private IReadOnlyList<int> _playingIcons;
        
        public EggTetris(int columns, int lines, IReadOnlyList<int> playingIcons)
        {
            _playingIcons = playingIcons;
            _field = new EggTetrisField(columns, lines);
        }
        
        public event LinesCollectedDelegate OnLinesCollected;
        public event FallingItemsDelegate OnFallingItems;

        public void Reset()
        {
            for (int i = 0; i < _field.LinesCount; i++)
            {
                for (int j = 0; j < _field.ColumnsCount; j++)
                {
                    _field[j, i].SetToEmpty();
                }
            }
        }

        public async Task ProcessResponseAsync(IReadOnlyList<IReadOnlyList<int>> viewReels)
        {
            List<TetrisFallingItemData> newIcons = GetFallingItems(viewReels);
            // The field is updated in GetFallingItems even when no handler is attached; the
            // handler only animates what already happened.
            if (newIcons.Any() && OnFallingItems != null)
            {
                await OnFallingItems.Invoke(newIcons);
            }
            
            IReadOnlyList<int> collectedLines = GetCollectedLines();
            // Full lines are reported and removed only when a handler is attached; without one
            // they stay in the field.
            if (collectedLines.Any() && OnLinesCollected != null)
            {
                await OnLinesCollected.Invoke(GetLinesContent(collectedLines));
                // The shift runs after the handler finishes, so the handler is given the lines'
                // contents while they are still in place.
                _field.ShiftLinesDown(collectedLines.Count);
            }
        }

        private IReadOnlyList<IReadOnlyList<int>> GetLinesContent(IReadOnlyList<int> collectedLines)
        {
            List<List<int>> res = new List<List<int>>();
            foreach (int line in collectedLines)
            {
                List<int> newLine = new List<int>();
                for (int i = 0; i < _field.ColumnsCount; i++)
                {
                    newLine.Add(_field[i, line].CellValue);
                }
                res.Add(newLine);
            }
            return res;
        }
        
        private IReadOnlyList<int> GetCollectedLines()
        {
            List<int> res = new List<int>();
            
            for (int i = _field.LinesCount - 1; i >= 0; i--)
            {
                bool lineCollected = true;
                for (int j = 0; j < _field.ColumnsCount; j++)
                {
                    lineCollected = lineCollected && !_field[j, i].IsEmpty();
                }

                if (lineCollected)
                {
                    res.Add(i);
                }
            }
            return res;
        }

        private List<TetrisFallingItemData> GetFallingItems(IReadOnlyList<IReadOnlyList<int>> viewReels)
        {
            List<TetrisFallingItemData> res = new List<TetrisFallingItemData>();
            for (int i = 0; i < viewReels.Count; i++)
            {
                IReadOnlyList<int> reel = viewReels[i];
                for (int j = reel.Count - 1; j >= 0; j--)
                {
                    // The reel index doubles as the field column, and an egg is skipped when the
                    // field cell at its own position is already filled.
                    if (_playingIcons.Contains(reel[j]) && _field[i, j].IsEmpty())
                    {
                        int newEndLine = GetFirstEmptyPositionInColumn(i, j);
                        if (newEndLine >= 0)
                        {
                            res.Add(new TetrisFallingItemData(i, j, newEndLine, reel[j]));
                            // The target cell is marked at once, so higher eggs in the same column
                            // treat it as filled.
                            _field[i, newEndLine].CellValue = reel[j];
                        }
                    }
                }
            }
            return res;
        }

        private int GetFirstEmptyPositionInColumn(int column, int startLine)
        {
            int res = -1;
            for (int i = startLine; i < _field.LinesCount; i++)
            {
                if (_field[column, i].IsEmpty())
                {
                    res = i;
                }
            }

            return res;
        }
    }
}
