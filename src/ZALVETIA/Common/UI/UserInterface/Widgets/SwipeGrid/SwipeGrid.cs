/*
 * Shows a grid of equally sized pages in a scrollable table and moves between them one cell at a
 * time, driven by either a controls behavior's arrow events or swipe gestures on the table node.
 * Each accepted move changes the current index within the bounds set by the maximum page index and
 * raises PageChanged. Every move, accepted or not, tells the controls behavior the index and
 * scrolls the table to the precomputed offset of that cell. Initialize must run before any
 * navigation, SetSwipeDuration or CurrentIndex assignment, since it builds the table and the
 * cell-to-offset map that scrolling looks up. Setting CurrentIndex jumps without animation, then
 * restores the configured swipe duration.
 */
using System;
using System.Collections.Generic;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.MVC;
using Index = Monosyne.MVC.Index;
using Monosyne.Scene;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Utils;
using Slots.Common.Models;
using Slots.Common.Widgets;

namespace ZALVETIA.Common.UI.UserInterface.Widgets.SwipeGrid
{
    public class SwipeGrid : IDisposable
    {
        public event Action<CellChangedDirection> PageChanged;

        protected readonly Monosyne.Game Game;

        private readonly IGridControlsBehavior _controlsBehavior;

        private readonly Size _itemSize;

        private TableNode _scrollTable;

        /// <summary>
        /// Maps each (row, column) cell to its top-left pixel offset; filled by Initialize and read
        /// by UpdateView on every move.
        /// </summary>
        private IDictionary<Index, Vector2D> _cellPositions;

        private Index _currentIndex;

        /// <summary>
        /// Animated scroll duration in milliseconds, kept so it can be reinstated after the instant
        /// jump made by GoToIndex.
        /// </summary>
        private int _scrollToDuration;

        /// <summary>
        /// Row and Column are counts of pages, not the last valid index: valid rows run from 0 to
        /// Row - 1.
        /// </summary>
        private Index _maxPageIndex;

        public Index CurrentIndex
        {
            get
            {
                return _currentIndex;
            }
            // The value must lie inside the grid, because UpdateView looks up its offset; the
            // setter neither clamps it nor raises PageChanged.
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

        public SwipeGrid(Monosyne.Game game,
            IDataViewBinding dataViewBinding,
            IGridControlsBehavior controlsBehavior,
            Size itemSize,
            Index maxPageIndex)
        {
            Game = game;
            DataViewBinding = dataViewBinding;
            _controlsBehavior = controlsBehavior;
            _itemSize = itemSize;
            _maxPageIndex = maxPageIndex;

            // All four direction events share one handler, which tells them apart by the direction
            // argument.
            _controlsBehavior.UpClicked += OnClicked;
            _controlsBehavior.DownClicked += OnClicked;
            _controlsBehavior.LeftClicked += OnClicked;
            _controlsBehavior.RightClicked += OnClicked;
        }

        private void OnClicked(CellChangedDirection direction)
        {
            // Each case moves one step only if the target stays inside the grid: with 3 rows, Down
            // from row 1 goes to row 2 since 2 < 3, but from row 2 it stays put because 3 < 3 is
            // false.
            switch (direction)
            {
                case CellChangedDirection.Up:
                    {
                        if (_currentIndex.Row != 0)
                        {
                            // A new Index is built rather than mutated, carrying over the same
                            // Model.
                            _currentIndex = new Index(_currentIndex.Model, _currentIndex.Row - 1, _currentIndex.Column);
                            PageChanged?.Invoke(direction);
                        }
                        break;
                    }
                case CellChangedDirection.Down:
                    {
                        if ((_currentIndex.Row + 1) < _maxPageIndex.Row)
                        {
                            _currentIndex = new Index(_currentIndex.Model, _currentIndex.Row + 1, _currentIndex.Column);
                            PageChanged?.Invoke(direction);
                        }
                        break;
                    }
                case CellChangedDirection.Left:
                    {
                        if (_currentIndex.Column != 0)
                        {
                            _currentIndex = new Index(_currentIndex.Model, _currentIndex.Row, _currentIndex.Column - 1);
                            PageChanged?.Invoke(direction);
                        }
                        break;
                    }
                case CellChangedDirection.Right:
                    {
                        if ((_currentIndex.Column + 1) < _maxPageIndex.Column)
                        {
                            _currentIndex = new Index(_currentIndex.Model, _currentIndex.Row, _currentIndex.Column + 1);
                            PageChanged?.Invoke(direction);
                        }
                        break;
                    }
            }

            // Runs even when the move was blocked at an edge, so the controls are refreshed and
            // the table scrolls back to the unchanged cell.
            UpdateView();
        }

        public void Initialize()
        {
            // The table must exist before the cell map is built and before SetSwipeDuration or
            // CurrentIndex are used, as both act on it.
            _scrollTable = CreateTable();

            _scrollTable.DataModel = new WrappedLandscapeGridModel(_maxPageIndex.Row, _maxPageIndex.Column);

            _cellPositions = new Dictionary<Index, Vector2D>();
            Size itemSize = _itemSize;
            for (var r = 0; r < _maxPageIndex.Row; r++)
            {
                for (var c = 0; c < _maxPageIndex.Column; c++)
                {
                    // Offsets grow by one item per step: with 400x300 items, cell (1, 2) sits at
                    // (800, 300).
                    _cellPositions.Add(new Index(r, c), new Vector2D(itemSize.Width * c, itemSize.Height * r));
                }
            }

            // Gives the controls their initial state from the current index before any input
            // arrives.
            _controlsBehavior.Update(CurrentIndex);
        }

        public void UpdateScrollControls()
        {
            _controlsBehavior.Update(_currentIndex);
        }

        private TableNode CreateTable()
        {
            TableNode result = CreateSwipeTableView();

            var scrollBehaviour = new BounceableScrollBehavior(result.FramePulse);

            // Bounding rect and default row and column sizes all equal one item, so the frame
            // shows exactly one page.
            result.BoundingRect = new Rectangle(_itemSize);
            result.ScrollBehaviour = scrollBehaviour;
            result.DefaultColumnWidth = _itemSize.Width;
            result.DefaultRowHeight = _itemSize.Height;
            result.DefaultColumnResizeMode = ResizeMode.Width;

            return result;
        }

        /// <summary>
        /// Replaces the scroll-to behavior of the existing table, and saves the duration so
        /// GoToIndex can restore it later.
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
            var swipeGridNode = new SwipeGridNode(Game, DataViewBinding);
            // Swipes map to the opposite move: swiping up brings in the page below, so it acts as
            // Down, and swiping left acts as Right.
            swipeGridNode.SwipeUp += () => OnClicked(CellChangedDirection.Down);
            swipeGridNode.SwipeDown += () => OnClicked(CellChangedDirection.Up);
            swipeGridNode.SwipeLeft += () => OnClicked(CellChangedDirection.Right);
            swipeGridNode.SwipeRight += () => OnClicked(CellChangedDirection.Left);

            return swipeGridNode;
        }

        private void GoToIndex()
        {
            // If the active behavior is itself a zero-duration jump still in progress, this
            // captures 0, which OnGoToScrollFinished treats as keeping the default duration.
            var interpolateScrollToBehavior = _scrollTable.ScrollToBehaviour as InterpolateScrollToBehavior;
            if (interpolateScrollToBehavior != null)
            {
                _scrollToDuration = (int)interpolateScrollToBehavior.Action.DurationInMilliseconds;
            }
            var goToScrollToBehavior = new InterpolateScrollToBehavior(_scrollTable.FramePulse);
            // Zero duration makes the scroll instant; its ScrollFinished then swaps an animated
            // behavior back in.
            goToScrollToBehavior.Action.DurationInMilliseconds = 0;
            goToScrollToBehavior.ScrollFinished += OnGoToScrollFinished;
            _scrollTable.ScrollToBehaviour = goToScrollToBehavior;
            UpdateView();
        }

        private void OnGoToScrollFinished()
        {
            var scrollToBehaviour = new InterpolateScrollToBehavior(_scrollTable.FramePulse);
            // A zero duration means none was saved, so the new behavior keeps its own default.
            if (_scrollToDuration != 0)
            {
                scrollToBehaviour.Action.DurationInMilliseconds = _scrollToDuration;
            }
            _scrollTable.ScrollToBehaviour = scrollToBehaviour;
        }

        private void UpdateView()
        {
            // Controls are refreshed before scrolling, so they show the new index while the scroll
            // runs.
            UpdateScrollControls();
            _scrollTable.ScrollTo(_cellPositions[CurrentIndex]);
        }

        public void Dispose()
        {
            // Detaches only the behavior events; the swipe handlers attached to the table node
            // stay in place.
            _controlsBehavior.UpClicked -= OnClicked;
            _controlsBehavior.DownClicked -= OnClicked;
            _controlsBehavior.LeftClicked -= OnClicked;
            _controlsBehavior.RightClicked -= OnClicked;
        }
    }
}
