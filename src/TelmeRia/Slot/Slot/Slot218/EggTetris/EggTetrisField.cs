/*
 * Stores the grid as a list of lines, each a list of cells, and the indexer takes column first and
 * line second. ShiftLinesDown removes lines from the end of the list and inserts fresh empty lines
 * at index 0, so the line count stays the same.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot218.EggTetris
{
    internal class EggTetrisField : ITetrisField
    {
        private readonly List<List<EggTetrisCell>> _field;
        
        public EggTetrisField(int columns, int lines)
        {
            ColumnsCount = columns;
            // ColumnsCount must be set before CreateEmptyLine runs, because it decides how many
            // cells each line gets.
            LinesCount = lines;
            _field = new List<List<EggTetrisCell>>();
            for (int i = 0; i < lines; i++)
            {
                _field.Add(CreateEmptyLine());
            }
        }

        public int ColumnsCount { get; }
        public int LinesCount { get; }
        
        public ITetrisCell this[int column, int line] => _field[line][column];

        public void ShiftLinesDown(int linesCount)
        {
            for (int i = 0; i < linesCount; i++)
            {
                // Asking to remove more lines than the field holds makes RemoveAt throw once the
                // list is empty.
                _field.RemoveAt(_field.Count - 1);
            }
            for (int i = 0; i < linesCount; i++)
            {
                _field.Insert(0, CreateEmptyLine());
            }
        }

        private List<EggTetrisCell> CreateEmptyLine()
        {
            List<EggTetrisCell> res = new List<EggTetrisCell>();
            for (int i = 0; i < ColumnsCount; i++)
            {
                res.Add(new EggTetrisCell());
            }

            return res;
        }
    }
}
