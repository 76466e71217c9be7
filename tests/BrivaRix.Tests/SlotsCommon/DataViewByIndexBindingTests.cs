/*
 * Checks that DataViewByIndexBinding, given no data model, builds a page through the factory
 * registered for its view type and passes that factory the index. SetData then fills the same
 * page.
 */
using Monosyne;
using Monosyne.MVC;
using Monosyne.Scene.V3;
using Slots.Common.Models;
using Slots.Common.Scene;
using Xunit;
using Index = Monosyne.MVC.Index;

namespace BrivaRix.Tests.SlotsCommon
{
    public class DataViewByIndexBindingTests
    {
        private class Page : ScrollItemUiControl, IDataView<object>
        {
            public readonly int Row;
            public bool Filled;

            public Page(Game game, int row) : base(new ContainerNode(game))
            {
                Row = row;
            }

            public void SetData(object model) => Filled = true;
        }

        [Fact]
        public void APageWithNoDataIsMadeFromItsIndexAndFilled()
        {
            var game = new Game();
            var binding = new DataViewByIndexBinding();
            binding.Bind<object, Page>();
            // The factory copies Row from the index, so the page's Row shows the index reached it:
            // Index(null, 2, 0) yields Row 2.
            binding.RegisterViewFactory<Page>(index => new Page(game, index.Row));
            var index = new Index(null, 2, 0);

            var page = (Page) binding.CreateItemContext(index, null).Item;

            Assert.Equal(2, page.Row);
            // A null model still counts as delivered: SetData returns true and calls the page's
            // own SetData.
            Assert.True(binding.SetData(index, page, null));
            Assert.True(page.Filled);
        }
    }
}
