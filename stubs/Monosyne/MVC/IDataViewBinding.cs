// Stand-in for the engine's Monosyne.MVC.IDataViewBinding: what a table view asks of its binding — the item for
// a cell, filling an item with a cell's data, and the size a cell wants.
using System;

namespace Monosyne.MVC
{
    public interface IDataViewBinding
    {
        event Action<IScrollItem, Size> ItemSizeChanged;

        ScrollItemContext CreateItemContext(Index index, object data);

        bool SetData(Index index, IScrollItem so, object data, int role = 0);

        void CacheItemContext(ScrollItemContext so);

        Size SizeHint(Index index, Type dataType);

        void Initialize();

        void Deinitialize();
    }
}
