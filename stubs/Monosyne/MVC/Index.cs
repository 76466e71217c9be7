// Stand-in for the engine's Monosyne.MVC.Index: a cell of a table model, by row and column; the default one has
// no model and points at nothing.
namespace Monosyne.MVC
{
    public struct Index
    {
        public Index(AbstractTableModel model, int row, int column)
        {
            Model = model;
            Row = row;
            Column = column;
        }

        public Index(int row, int column) : this(null, row, column)
        {
        }

        public AbstractTableModel Model { get; }

        public int Row { get; }

        public int Column { get; }

        public override string ToString() => $"({Row}, {Column})";
    }
}
