// Stand-in for the engine's Monosyne.Scene.V3.Widgets.TableNode: a scroll area that shows a table model, one item
// a cell, laid out in rows of DefaultRowHeight and columns sized by DefaultColumnResizeMode. The items come from the
// data view binding and are made anew whenever the model tells of a change; a lift of the touch over a cell raises
// IndexTouchUp with its index.
using System;
using System.Collections.Generic;
using Monosyne.Events;
using Monosyne.MVC;
using Monosyne.Scene.V3;
using Index = Monosyne.MVC.Index;

namespace Monosyne.Scene.V3.Widgets
{
    public class TableNode : ScrollAreaNode
    {
        private readonly IDataViewBinding _binding;
        private readonly List<ScrollItemContext> _items = new List<ScrollItemContext>();
        private AbstractTableModel _dataModel;

        public TableNode(Game game) : base(game)
        {
        }

        public TableNode(Game game, IDataViewBinding binding) : base(game)
        {
            _binding = binding;
        }

        public event Action<Index> IndexTouchUp;

        public int DefaultColumnWidth { get; set; }

        public int DefaultRowHeight { get; set; }

        public ResizeMode DefaultColumnResizeMode { get; set; }

        public AbstractTableModel DataModel
        {
            get { return _dataModel; }
            set
            {
                if (_dataModel != null) _dataModel.DataChanged -= OnDataChanged;
                _dataModel = value;
                if (value != null) value.DataChanged += OnDataChanged;
                Rebuild();
            }
        }

        /// <summary>The width of a column, by DefaultColumnResizeMode.</summary>
        public int ColumnWidth
        {
            get
            {
                var columns = System.Math.Max(1, _dataModel?.ColumnsCount ?? 1);
                var shared = BoundingRect.Width / columns;
                switch (DefaultColumnResizeMode)
                {
                    case ResizeMode.Width: return shared;
                    case ResizeMode.MinRatio: return System.Math.Min(DefaultColumnWidth, shared);
                    default: return DefaultColumnWidth;
                }
            }
        }

        /// <summary>The items shown, one a cell, row by row.</summary>
        public IReadOnlyList<ScrollItemContext> Items => _items;

        protected override void OnEvent(Event e)
        {
            base.OnEvent(e);
            if (!(e is UpEvent up) || _dataModel == null || ColumnWidth <= 0 || DefaultRowHeight <= 0) return;
            var local = CalculateWorldToLocal(new Vector2D(up.Touch.Location.X, up.Touch.Location.Y)) + ContentOffset;
            int row = (int) System.Math.Floor(local.Y / DefaultRowHeight), column = (int) System.Math.Floor(local.X / ColumnWidth);
            if (row >= 0 && row < _dataModel.RowsCount && column >= 0 && column < _dataModel.ColumnsCount)
                IndexTouchUp?.Invoke(_dataModel.CreateIndex(row, column));
        }

        private void OnDataChanged(Index from, Index to, int role)
        {
            Rebuild();
        }

        private void Rebuild()
        {
            foreach (var item in _items)
            {
                if (item.Item is AbstractNode node) RemoveContent(node);
                _binding?.CacheItemContext(item);
            }
            _items.Clear();
            if (_dataModel == null || _binding == null) return;
            var width = ColumnWidth;
            for (var row = 0; row < _dataModel.RowsCount; row++)
            {
                for (var column = 0; column < _dataModel.ColumnsCount; column++)
                {
                    var index = _dataModel.CreateIndex(row, column);
                    var data = _dataModel.Data(index);
                    var context = _binding.CreateItemContext(index, data);
                    _binding.SetData(index, context.Item, data);
                    _items.Add(context);
                    if (!(context.Item is AbstractNode node)) continue;
                    node.TransformModel.Position = new Vector2D(column * width, row * DefaultRowHeight);
                    AddContent(node);
                }
            }
            ContentSize = new Size(_dataModel.ColumnsCount * width, _dataModel.RowsCount * DefaultRowHeight);
        }
    }
}
