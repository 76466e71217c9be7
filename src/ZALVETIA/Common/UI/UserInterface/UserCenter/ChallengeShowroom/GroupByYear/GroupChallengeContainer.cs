/*
 * Base container for challenge rewards grouped by year: it holds the year views, a swipe table for
 * choosing a year, and the current and incoming group containers. PostInitialize must supply the
 * years before InitializeNavigation, which builds the swipe table from them and joins two
 * navigation behaviours. The year buttons only raise NextClicked or PreviousClicked, and the year
 * watcher raises YearChanged. To swap groups, AddNewGroupContainer stages the incoming container,
 * RemoveCurrentGroupContainerAsync hides and removes the outgoing one, and
 * DisposeOldGroupContainer promotes the staged one to current. DisableNavigation pauses
 * everything, and the swipe methods check that pause.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZALVETIA.Common.UserInterface.UserCenter.ChallengeShowroom;
using ZALVETIA.Common.UserInterface.UserCenter.ChallengeShowroom.GroupByYear;
using ZALVETIA.Common.UserInterface.Widgets.SwipeTable;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Exceptions;
using Slots.Common.Models;
using Slots.Common.Utils;
using XLog;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.ChallengeShowroom.GroupByYear
{
    public abstract class GroupChallengeContainer :
        RewardChallengeContainer, IGroupChallengeContainer, IRewindOneNavigationControl
    {
        protected readonly Logger Log;
        private IReadOnlyList<IDataView<object>> _years;
        private YearSwipeTable _yearTable;
        private IYearSwipeTooltip _yearSwipeTooltip;
        private RewindOneNavigationBehavior _changeYearButtons;
        private GroupNavigationBehavior _selectedYearWatcher;
        private ScrollControlsBehaviorAggregator _navigationBehavior;
        private DataViewByIndexBinding _yearBinding;
        /// <summary>
        /// Changed only by DisposeOldGroupContainer, which promotes NewGroupContainer.
        /// </summary>
        protected IGroupContainer CurrentGroupContainer { get; private set; }
        protected IGroupContainer NewGroupContainer { get; set; }

        public event Action NextClicked;
        public event Action PreviousClicked;
        public event Action<int> YearChanged;

        /// <summary>
        /// Reads the table, so it is usable only after InitializeNavigation has created it.
        /// </summary>
        public int CurrentYearIndex { get { return _yearTable.CurrentIndex; } }
        public bool IsGroupContainerPresent { get { return (CurrentGroupContainer != null); } }

        protected GroupChallengeContainer(AbstractNode rootNode)
            : base(rootNode)
        {
            Log = LogManager.Default.GetLogger(GetType().Name);
        }

        /// <summary>
        /// Must run before InitializeNavigation, which reads _years for the count and the view
        /// factory.
        /// </summary>
        public void PostInitialize(IReadOnlyList<IDataView<object>> years, IYearSwipeTooltip yearSwipeTooltip)
        {
            _years = years;
            _yearSwipeTooltip = yearSwipeTooltip;

            if (_yearSwipeTooltip != null)
            {
                // The tooltip is shown at once and hidden by the first swipe through
                // HideSwipeTooltip.
                _swipeTooltipHolder.AddChild(_yearSwipeTooltip.Root);
                _yearSwipeTooltip.SwipeTooltip_Show();
            }
        }

        protected T GetCurrentGroupContainer<T>() where T : IGroupContainer
        {
            return (T)CurrentGroupContainer;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The down button raises NextClicked and the up button raises PreviousClicked; the
            // handlers here do not move the table themselves.
            _yearDown.Clicked += () =>
            {
                if (NextClicked != null)
                    NextClicked();
            };
            _yearUp.Clicked += () =>
            {
                if (PreviousClicked != null)
                    PreviousClicked();
            };
            _yearPicker.Hidden = false;
        }

        public override void InitializeNavigation(INavigationAndLoadingControl rewardNavigationExecutor)
        {
            base.InitializeNavigation(rewardNavigationExecutor);
            // One behaviour for the year buttons and one that watches the selected year are
            // combined, and the table drives both through the aggregator.
            _changeYearButtons = new RewindOneNavigationBehavior(this, _years.Count);
            _selectedYearWatcher = new GroupNavigationBehavior();
            _navigationBehavior = new ScrollControlsBehaviorAggregator(_changeYearButtons, _selectedYearWatcher);
            _selectedYearWatcher.YearChanged += yearIndex =>
            {
                if (YearChanged != null)
                    YearChanged(yearIndex);
            };
            _yearBinding = new DataViewByIndexBinding();
            _yearBinding.Bind<object, IDataView<object>>();
            // The factory returns the existing year view for each row and creates no new one, so
            // rows must lie within _years.
            _yearBinding.RegisterViewFactory<IDataView<object>>(index => _years[index.Row]);
            // The table is sized to the year holder's bounds and holds one row per year.
            _yearTable = new YearSwipeTable(Game, _yearBinding, _navigationBehavior,
                _yearHolder.BoundingRect.Size(), _years.Count, true);
            _yearTable.Initialize();
            _yearHolder.AddChild(_yearTable.SceneView);
        }

        public override void DisableNavigation()
        {
            base.DisableNavigation();
            // Besides pausing, both year buttons are set to their disabled state, and YearSwipeUp
            // and YearSwipeDown return early while paused.
            _changeYearButtons.IsPaused = true;
            _selectedYearWatcher.IsPaused = true;
            SetNextState(false);
            SetPreviousState(false);
        }

        public virtual void EnableNavigation()
        {
            _changeYearButtons.IsPaused = false;
            // This method does not set the button states itself; the table's UpdateScrollControls
            // runs between unpausing the two behaviours.
            _yearTable.UpdateScrollControls();
            _selectedYearWatcher.IsPaused = false;
        }

        public void SetNextState(bool isEnabled)
        {
            // The down button stands for "next": enabled sends the Up state, disabled the Dis
            // state.
            if (isEnabled)
                YearDown_Up();
            else
                YearDown_Dis();
        }

        public void SetPreviousState(bool isEnabled)
        {
            if (isEnabled)
                YearUp_Up();
            else
                YearUp_Dis();
        }

        public virtual async Task RemoveCurrentGroupContainerAsync()
        {
            // Does nothing when no group is current.
            if (CurrentGroupContainer == null) return;
            // Draw order 0 puts the outgoing container below the incoming one, which
            // AddNewGroupContainer gives order 1.
            CurrentGroupContainer.Root.DrawOrder = 0;
            await CurrentGroupContainer.HideContentAsync();
            // The container is removed with dispose mode only after its hide has finished.
            _groupHolder.RemoveChild(CurrentGroupContainer.Root, ComponentRemoveMode.Dispose);
        }

        public virtual void AddNewGroupContainer(IGroupContainer newGroupContainer)
        {
            _groupHolder.AddChild(newGroupContainer.Root);
            newGroupContainer.Root.DrawOrder = 1;
            // With no current group the badge is Static; otherwise a lower year index gives Down
            // and a higher one gives Up. For example, current 2 and new 1 give Down. Equal indexes
            // only log a warning and set no badge.
            if (CurrentGroupContainer == null)
                newGroupContainer.BadgeState_Static();
            else
            {
                if (newGroupContainer.YearIndex < CurrentGroupContainer.YearIndex)
                    newGroupContainer.BadgeState_Down();
                else if (newGroupContainer.YearIndex > CurrentGroupContainer.YearIndex)
                    newGroupContainer.BadgeState_Up();
                else
                    Log.Warn(string.Format("Previous index of Year is equal to newly selected and has value {0}",
                        newGroupContainer.YearIndex));
            }
            // The new container stays staged until DisposeOldGroupContainer promotes it.
            NewGroupContainer = newGroupContainer;
        }

        public void DisposeOldGroupContainer()
        {
            if (CurrentGroupContainer != null)
            {
                CurrentGroupContainer.Dispose();
            }
            // If nothing was staged, CurrentGroupContainer becomes null.
            CurrentGroupContainer = NewGroupContainer;
            NewGroupContainer = null;
        }

        public void YearSwipeUp()
        {
            // Swipes are ignored while navigation is disabled.
            if (_changeYearButtons.IsPaused) return;
            HideSwipeTooltip();
            _yearTable.ClickUp();
        }

        public void YearSwipeDown()
        {
            if (_changeYearButtons.IsPaused) return;
            HideSwipeTooltip();
            _yearTable.ClickDown();
        }

        private void HideSwipeTooltip()
        {
            // A null tooltip is allowed, and the tooltip is hidden only while it is shown.
            if (_yearSwipeTooltip != null && _yearSwipeTooltip.IsTooltipShown)
                _yearSwipeTooltip.SwipeTooltip_Hide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null checks let disposal run even if InitializeNavigation never ran, but
                // _years is not checked, so PostInitialize must have supplied the years. This
                // container disposes the year views it was given.
                _yearSwipeTooltip?.Dispose();
                _yearTable?.Dispose();
                _yearBinding?.Dispose();
                _navigationBehavior?.Dispose();
                _selectedYearWatcher?.Dispose();
                _changeYearButtons?.Dispose();
                _years.ForEach(container => container.Dispose());
                CurrentGroupContainer?.Dispose();
                NewGroupContainer?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Explicit IContainerRoot implementation that returns the same Root.
        /// </summary>
        AbstractNode IContainerRoot.Root { get { return Root; } }
    }
}
