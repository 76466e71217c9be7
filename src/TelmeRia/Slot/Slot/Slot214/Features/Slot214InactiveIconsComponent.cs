/*
 * Tracks which icons are active or inactive for filtering and drives the on-screen symbol
 * indicators. A progressive value decides how many of ten normal icons (ids 24 to 33, highest
 * first) are inactive, and a full scatter count makes the scatter inactive. When the random wild
 * condition holds on request, a fixed filter set replaces both lists. Filtering turns on at
 * request and off when the reels stop and at feature end, where every normal icon becomes active
 * again.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Slot.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot214.Features
{
    internal class Slot214InactiveIconsComponent : ListenerSlotComponent, IRunnerComponent, IInactiveIconsProvider,
        IListener<End>, IListener<Recovery>
    {
        /// <summary>
        /// The scatter becomes inactive only when progressive 7 equals exactly this count.
        /// </summary>
        private const int ScatterMaxCount = 5;
        private const int ScatterCountProgressiveId = 7;
        private const int FirstCommonIconId = 3; // all common icons with ids in [3; 12] range
        private const int CommonIconsCount = 10; // total number of common icons: ids [3; 12]

        /// <summary>
        /// Ordered descending, so taking the first n gives the highest ids: progress 3 yields 33,
        /// 32 and 31.
        /// </summary>
        private readonly List<int> _normalIconIds = Enumerable.Range(24, 10)
            .OrderByDescending(x => x)
            .ToList(); // with ids [24; 33] range

        private readonly int _progressiveId;
        private readonly IConditionProvider _conditionProvider;
        private List<AbstractNode> _iconIndicators;
        private bool _isWalkingWildsInactive;
        /// <summary>
        /// Resolved in Initialize, which must therefore run before the first OnMakeRequest.
        /// </summary>
        private ICondition<SpinResponse> _randomWildCondition;

        public List<int> ActiveIcons { get; private set; } = new List<int>();
        public List<int> InactiveIcons { get; private set; } = new List<int>();

        public bool IsFilteringActive { get; private set; }

        public event System.Action ResetInactiveIcons;

        private int ScatterIconId => 19;

        public Slot214InactiveIconsComponent(int progressiveId, IConditionProvider conditionProvider)
        {
            _progressiveId = progressiveId;
            _conditionProvider = conditionProvider;
        }

        public override void Subscribe()
        {
            base.Subscribe();

            GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequest;
            GameStateMachine.Stop.Entered += OnReelsStopped;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequest;
                GameStateMachine.Stop.Entered -= OnReelsStopped;
            }

            base.Unsubscribe();
        }

        public override void Initialize()
        {
            _randomWildCondition =
                _conditionProvider.GetCondition<ICondition<SpinResponse>>(Slot214Constants.RandomWildActive);
            // HideInactiveIcons indexes these nodes in list order against the progress value.
            _iconIndicators = Shared.Utils.FindAllByPattern<AbstractNode>(MachineEnvironment.SlotScene, "symbol_{0}");

            // At start the lists are set only outside free spins, and within free spins they keep
            // their defaults.
            if (StartGameResponse.freeSpinModeId == 0)
            {
                HideInactiveIcons(StartGameResponse);
            }
        }

        private void OnMakeRequest(SpinResponse current, SpinResponse previous)
        {
            // The flag is kept so that a later CheckInactiveIcons, from Run or Recovery, reapplies
            // the fixed filter set.
            _isWalkingWildsInactive = _randomWildCondition.IsSatisfied(current);

            if (!_isWalkingWildsInactive)
            {
                return;
            }

            SetRegularSlotFilterMode();
            IsFilteringActive = true;
        }

        private void OnReelsStopped()
        {
            IsFilteringActive = false;
            // Tells listeners to restore icons once the reels stop.
            ResetInactiveIcons?.Invoke();
        }

        public void Run(TelmeRia.Core.Awaiter<bool> awaiter)
        {
            // Because && binds tighter than ||, this runs in mode 0, or in mode -1 only while
            // respins remain.
            if (CurrentResponse.freeSpinModeId == 0 ||
                CurrentResponse.freeSpinModeId == -1 && CurrentResponse.ReSpinCount > 0)
            {
                HideInactiveIcons(CurrentResponse);
            }
        }

        private void HideInactiveIcons(SpinResponse response)
        {
            CheckInactiveIcons(response);

            var progressValue = response.GetProgressValue(_progressiveId);
            for (var i = 0; i < _iconIndicators.Count; i++)
            {
                // Indicators whose index is below the progress value turn off: progress 3 switches
                // off indices 0, 1 and 2 and leaves the rest on.
                _iconIndicators[i].PostStateMachineEvent(progressValue > i ? "off" : "on");
            }
        }

        public void Handle(End message)
        {
            InactiveIcons.Clear();
            // Copies the list, so later changes to ActiveIcons leave _normalIconIds untouched.
            ActiveIcons = _normalIconIds.ToList();
            IsFilteringActive = false;
        }

        public void Handle(Recovery message)
        {
            if (CurrentResponse.freeSpinModeId == 0)
            {
                CheckInactiveIcons(CurrentResponse);
            }
        }

        private void CheckInactiveIcons(SpinResponse response)
        {
            var progressValue = response.GetProgressValue(_progressiveId);
            // Take stops at the list length, so progress above 10 makes all ten inactive, and
            // progress 0 leaves all of them active.
            InactiveIcons = _normalIconIds.Take(progressValue).ToList();
            ActiveIcons = _normalIconIds.Except(InactiveIcons).ToList();

            var areScattersInactive = response.GetProgressValue(ScatterCountProgressiveId) == ScatterMaxCount;
            if (areScattersInactive)
            {
                InactiveIcons.Add(ScatterIconId);
            }

            // The fixed set overwrites the progress-based lists built above, including the scatter
            // entry.
            if (_isWalkingWildsInactive)
            {
                SetRegularSlotFilterMode();
            }

            IsFilteringActive = progressValue > 0 || _isWalkingWildsInactive || areScattersInactive;
        }

        private void SetRegularSlotFilterMode()
        {
            InactiveIcons = new List<int>
            {
                2, 15
            };
            // Range(3, 10) yields ids 3 through 12.
            ActiveIcons = Enumerable.Range(FirstCommonIconId, CommonIconsCount).ToList();
        }
    }
}
