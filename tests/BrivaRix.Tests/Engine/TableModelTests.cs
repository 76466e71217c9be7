/*
 * Checks SimpleListModel's range insert: rows are placed in order at the given index, listeners
 * get one DataChanged from the first new row, and an out-of-range insert changes nothing.
 */
using System.Collections.Generic;
using Monosyne.MVC;
using Xunit;
using ZALVETIA.Common.UserInterface.Popups;

namespace BrivaRix.Tests.Engine
{
    public class TableModelTests
    {
        [Fact]
        public void SimpleListModelInsertRangeFillsRowsAndTellsTheViews()
        {
            var model = new SimpleListModel<string>(new[] { "a", "d" });
            var changedFrom = new List<int>();
            model.DataChanged += (from, to, role) => changedFrom.Add(from.Row);

            model.InsertRange(1, new[] { "b", "c" });

            Assert.Equal(new[] { "a", "b", "c", "d" }, model);
            // Inserting two rows at index 1 raises one change whose start row is 1, not one change
            // per row.
            Assert.Equal(new[] { 1 }, changedFrom);
            Assert.Equal(2, model.GetIndexByData("c").Row);
        }

        [Fact]
        public void SimpleListModelRefusedInsertWritesNothing()
        {
            var model = new SimpleListModel<string>(new[] { "a" });
            var changes = 0;
            model.DataChanged += (from, to, role) => changes++;

            // Index 5 lies past the end of the one-row list, so this insert is refused without a
            // change event; the single change comes from InsertData.
            model.InsertRange(5, new[] { "x" });
            model.InsertData(1, "b");

            Assert.Equal(new[] { "a", "b" }, model);
            Assert.Equal(1, changes);
            Assert.Null(model.GetIndexByData("x").Model);
        }
    }
}
