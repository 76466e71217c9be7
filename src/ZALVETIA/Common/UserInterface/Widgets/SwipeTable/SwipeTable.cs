using System;
using System.Collections.Generic;
using Monosyne;
using Monosyne.MVC;
using Monosyne.Scene;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UserInterface.Popups;

namespace ZALVETIA.Common.UserInterface.Widgets.SwipeTable
{
    /// <summary>
    /// A row (or column) of pages of one item size, shown one at a time; the controls behavior and
    /// swipes step it a page at a time.
    /// </summary>
    public class SwipeTable : IDisposable
    {
        public event Action<PageChangedDirection> PageChanged;

        protected readonly Game Game;

        private readonly IScrollControlsBehavior _controlsBehavior;
        private readonly Size _itemSize;
        private readonly int _pagesCount;
        private readonly bool _isPortraitOrientation;
        private readonly SwipeTableDirection _direction;

        private TableNode _scrollTable;
        private int _currentIndex;
        private int _scrollToDuration;

        /// <summary>
        /// Setting jumps straight to the page with no animation; a step writes _currentIndex
        /// directly so it animates.
        /// </summary>
        public int CurrentIndex
        {
            get { return _currentIndex; }
            set
            {
                _currentIndex = value;
                GoToIndex();
            }
        }

        public IDataViewBinding DataViewBinding { get; }

        public AbstractNode SceneView
        {
            get { return _scrollTable; }
        }

        public SwipeTable(Game game,
            IDataViewBinding dataViewBinding,
            IScrollControlsBehavior controlsBehavior,
            Size itemSize,
            int pagesCount,
            bool isPortraitOrientation,
            SwipeTableDirection direction = SwipeTableDirection.Horizontal)
        {
            Game = game;
            DataViewBinding = dataViewBinding;
            _controlsBehavior = controlsBehavior;
            _itemSize = itemSize;
            _pagesCount = pagesCount;
            _isPortraitOrientation = isPortraitOrientation;
            _direction = direction;

            _controlsBehavior.IncreaseClicked += OnIncreaseClicked;
            _controlsBehavior.DecreaseClicked += OnDecreaseClicked;
        }

        /// <summary>
        /// Steps to the next page unless on the last one; the view re-scrolls and the controls
        /// refresh either way.
        /// </summary>
        protected void OnIncreaseClicked(NavigationWayType navigationWayType)
        {
            if (_currentIndex + 1 < _pagesCount)
            {
                _currentIndex++;
                PageChanged?.Invoke(PageChangedDirection.Increase);
            }

            UpdateView();
        }

        protected void OnDecreaseClicked(NavigationWayType navigationWayType)
        {
            if (_currentIndex > 0)
            {
                _currentIndex--;
                PageChanged?.Invoke(PageChangedDirection.Decrease);
            }

            UpdateView();
        }

        public void Initialize()
        {
            _scrollTable = CreateTable();

            // One cell a page: a single row of pages for a horizontal table, a single column for a
            // vertical one.
            var pages = new object[_pagesCount];
            var columns = _direction == SwipeTableDirection.Horizontal ? _pagesCount : 1;
            _scrollTable.DataModel = new WrapSimpleListModel<object>(pages, columns);

            _controlsBehavior.Update(_currentIndex);
        }

        public void UpdateScrollControls()
        {
            _controlsBehavior.Update(_currentIndex);
        }

        private TableNode CreateTable()
        {
            TableNode result = CreateSwipeTableView();

            result.BoundingRect = new Rectangle(_itemSize);
            result.ScrollBehaviour = new BounceableScrollBehavior(result.FramePulse);
            result.DefaultColumnWidth = _itemSize.Width;
            result.DefaultRowHeight = _itemSize.Height;

            return result;
        }

        /// <summary>
        /// Needs Initialize first; sets how long a step scrolls.
        /// </summary>
        public void SetSwipeDuration(int durationInMilliseconds)
        {
            _scrollToDuration = durationInMilliseconds;
            var scrollToBehaviour = new InterpolateScrollToBehavior(_scrollTable.FramePulse);
            scrollToBehaviour.Action.DurationInMilliseconds = _scrollToDuration;
            _scrollTable.ScrollToBehaviour = scrollToBehaviour;
        }

        protected virtual TableNode CreateSwipeTableView()
        {
            var swipeTableNode = new SwipeTableNode(Game, DataViewBinding, _isPortraitOrientation);
            swipeTableNode.SwipeNext += () => OnIncreaseClicked(NavigationWayType.RewindOne);
            swipeTableNode.SwipePrevious += () => OnDecreaseClicked(NavigationWayType.RewindOne);

            return swipeTableNode;
        }

        /// <summary>
        /// A direct jump: a zero-length scroll is swapped in, and the step duration is put back once
        /// that scroll finishes.
        /// </summary>
        private void GoToIndex()
        {
            var interpolateScrollToBehavior = _scrollTable.ScrollToBehaviour as InterpolateScrollToBehavior;
            if (interpolateScrollToBehavior != null)
            {
                _scrollToDuration = (int)interpolateScrollToBehavior.Action.DurationInMilliseconds;
            }
            var goToScrollToBehavior = new InterpolateScrollToBehavior(_scrollTable.FramePulse);
            goToScrollToBehavior.Action.DurationInMilliseconds = 0;
            goToScrollToBehavior.ScrollFinished += OnGoToScrollFinished;
            _scrollTable.ScrollToBehaviour = goToScrollToBehavior;
            UpdateView();
        }

        private void OnGoToScrollFinished()
        {
            var scrollToBehaviour = new InterpolateScrollToBehavior(_scrollTable.FramePulse);
            scrollToBehaviour.Action.DurationInMilliseconds = _scrollToDuration;
            _scrollTable.ScrollToBehaviour = scrollToBehaviour;
        }

        private void UpdateView()
        {
            UpdateScrollControls();
            _scrollTable.ScrollTo(PagePosition(_currentIndex));
        }

        private Vector2D PagePosition(int index)
        {
            return _direction == SwipeTableDirection.Horizontal
                ? new Vector2D(_itemSize.Width * index, 0)
                : new Vector2D(0, _itemSize.Height * index);
        }

        public void Dispose()
        {
            _controlsBehavior.IncreaseClicked -= OnIncreaseClicked;
            _controlsBehavior.DecreaseClicked -= OnDecreaseClicked;
        }
    }
}
