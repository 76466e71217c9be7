// Stand-in for the engine's Monosyne.MVC.ScrollItemContext: the item made for a cell of a table view.
namespace Monosyne.MVC
{
    public class ScrollItemContext
    {
        public ScrollItemContext(Index index, IScrollItem item)
        {
            Index = index;
            Item = item;
        }

        public Index Index { get; }

        public IScrollItem Item { get; }
    }
}
