using System;
using System.Collections.Generic;
using Monosyne;
using Monosyne.MVC;
using Index = Monosyne.MVC.Index;

namespace Slots.Common.Models
{
    /// <summary>
    /// A table binding that makes each cell's view from its index: the cell's data picks the view type bound
    /// to its type (a cell with no data, as a page of a swipe table, takes the first binding), the factory
    /// registered for that view type makes the view, and the view is filled through its IDataView.
    /// </summary>
    public class DataViewByIndexBinding : IDataViewBinding, IDisposable
    {
        private readonly List<(Type Data, Type View, Action<object, object> Fill)> _bindings =
            new List<(Type, Type, Action<object, object>)>();
        private readonly Dictionary<Type, Func<Index, object>> _factories = new Dictionary<Type, Func<Index, object>>();

        public event Action<IScrollItem, Size> ItemSizeChanged;

        /// <summary>Data of type TData is shown by views of type TView.</summary>
        public void Bind<TData, TView>() where TView : IDataView<TData>
        {
            _bindings.Add((typeof(TData), typeof(TView), (view, data) => ((TView) view).SetData((TData) data)));
        }

        /// <summary>Views of type TView are made by the factory, from the index of their cell.</summary>
        public void RegisterViewFactory<TView>(Func<Index, object> factory)
        {
            _factories[typeof(TView)] = factory;
        }

        public ScrollItemContext CreateItemContext(Index index, object data)
        {
            var binding = Find(data);
            if (binding == null || !_factories.TryGetValue(binding.Value.View, out var factory))
                return new ScrollItemContext(index, null);
            return new ScrollItemContext(index, factory(index) as IScrollItem);
        }

        public bool SetData(Index index, IScrollItem so, object data, int role = 0)
        {
            var binding = Find(data);
            if (so == null || binding == null || !binding.Value.View.IsInstanceOfType(so))
                return false;
            binding.Value.Fill(so, data);
            return true;
        }

        public void CacheItemContext(ScrollItemContext so)
        {
        }

        /// <summary>Cells are sized by the table.</summary>
        public Size SizeHint(Index index, Type dataType) => Size.Empty;

        public void Initialize()
        {
        }

        public void Deinitialize()
        {
        }

        /// <summary>Drops the bindings and the view factories, and with them the views the factories hold.</summary>
        public void Dispose()
        {
            _bindings.Clear();
            _factories.Clear();
        }

        private (Type Data, Type View, Action<object, object> Fill)? Find(object data)
        {
            if (data == null) return _bindings.Count > 0 ? _bindings[0] : null;
            foreach (var binding in _bindings)
            {
                if (binding.Data == data.GetType()) return binding;
            }
            foreach (var binding in _bindings)
            {
                if (binding.Data.IsInstanceOfType(data)) return binding;
            }
            return null;
        }
    }
}
