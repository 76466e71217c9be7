using Monosyne.MVC;

namespace ZALVETIA.Common.UI.UserInterface.Widgets.SwipeGrid
{
    /// <summary>
    /// The pages of a swipe grid: rows by columns cells that carry no data, each cell's view being made from
    /// its index (as a swipe table's pages).
    /// </summary>
    public class WrappedLandscapeGridModel : AbstractTableModel
    {
        private readonly int _rows;
        private readonly int _columns;

        public override int RowsCount => _rows;
        public override int ColumnsCount => _columns;

        public WrappedLandscapeGridModel(int rows, int columns)
        {
            _rows = rows;
            _columns = columns;
        }

        public override object Data(Index index) => null;
    }
}
