/*
 * Keeps the free spins accumulator panel in step with spin responses: per-slot free spin counters
 * with their multiplier labels, the jackpot amount, and the free spins total and remaining count.
 * GetProgressFeature resolves progress items for the current bet and orders them by progressId, so
 * each panel slot index stays stable. On slot start, bet change and End the counters are redrawn
 * directly. From Run they are animated one slot at a time on regular spins. Both paths compare
 * against the last values shown, which is the shared state. Initialize must run first, because it
 * registers the listener and resolves the bet manager and spin conditions.
 */
using TelmeRia.Core;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Slot.Slot249.Events;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Shared;
using TelmeRia.Shared.Managers;
using Monosyne.Ext;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureBetFeatureManager = TelmeRia.Slot.Components.FeatureBet.FeatureBetFeatureManager;

namespace TelmeRia.Slot.Slot.Slot249
{
    public class Slot249FreeSpinsAccumulatorPanelComponent
        : EnvironmentComponent, IRunnerComponent,
            IListener<UpdateCount>, IListener<End>, IListener<BetChanged>
    {
        private readonly IConditionProvider _conditionProvider;
        private readonly Slot249FreeSpinPanelAnimationController _animationController;
        /// <summary>
        /// Counter values last shown, one per panel slot in progressId order. It is null until the
        /// first restore or update, and while it is null every slot gets drawn.
        /// </summary>
        private List<int> _previousProgressFreeSpinsCountList;
        private ICondition _regularSpinCondition;
        private ICondition _freeSpinCondition;
        private FeatureBetFeatureManager _betManager;
        /// <summary>
        /// Default progress items taken from the first response that GetProgressFeature sees. They
        /// are kept for the life of the component, and later responses never replace them.
        /// </summary>
        private IList<ProgressItem> _defaultProgressFeatureList;
        /// <summary>
        /// Lets Run treat autospin rounds as regular ones even when the regular-spin condition is
        /// not satisfied, but never during free spins.
        /// </summary>
        private bool isRegularAutoSpin => MachineEnvironment.SlotState.IsAutospins && !_freeSpinCondition.IsSatisfied();

        private IList<ProgressItem> GetDefaultProgress()
        {
            return GetOrderedProgressItems(_defaultProgressFeatureList);
        }

        public Slot249FreeSpinsAccumulatorPanelComponent(
            IConditionProvider conditionProvider,
            Slot249FreeSpinPanelAnimationController animationController)
        {
            _conditionProvider = conditionProvider;
            _animationController = animationController;
        }

        public override void Initialize()
        {
            base.Initialize();
            MachineEnvironment.EventAggregator.AddListener(this);
            _betManager = MachineEnvironment.BetManager as FeatureBetFeatureManager;
            _regularSpinCondition = _conditionProvider.GetCondition<ICondition>("IsRegularSpins");
            _freeSpinCondition = _conditionProvider.GetCondition<ICondition>("IsFreeSpins");
        }

        public override void OnSlotStarted()
        {
            // The feature bet popup event is sent only on a regular-spin start whose start
            // response is not a bonus. Counters and jackpot are restored in every case.
            if (_regularSpinCondition.IsSatisfied() && !StartGameResponse.IsBonus)
            {
                MachineEnvironment.EventAggregator.SendMessageAsync<Slot249StartFeatureBetPopupEvent>();
            }

            RestoreFreeSpinsCounters();
            UpdateJackpot();
        }

        public void Run(Awaiter<bool> awaiter)
        {
            // Counters animate only on regular spins or regular autospins, while the jackpot text
            // is refreshed on every run.
            if (_regularSpinCondition.IsSatisfied() || isRegularAutoSpin)
                UpdateFreeSpinsCounters(awaiter);

            UpdateJackpot();
        }

        /// <summary>
        /// Redraws the panel without animation. Multiplier labels are rewritten for every slot, and
        /// counter text only for slots whose value differs from the last one shown.
        /// </summary>
        private void RestoreFreeSpinsCounters()
        {
            var freeSpinsProgressiveList = GetProgressFeature(CurrentResponse);
            UpdateMultipliers(freeSpinsProgressiveList);
            var freeSpinsCountList = freeSpinsProgressiveList.Select(i => i.value).ToList();

            for (var i = 0; i < freeSpinsCountList.Count; i++)
            {
                if (_previousProgressFreeSpinsCountList == null ||
                    freeSpinsCountList[i] != _previousProgressFreeSpinsCountList[i])
                {
                    _animationController.UpdateFreeSpinsCounters(i,
                        freeSpinsCountList[i].ToString());
                }
            }

            _previousProgressFreeSpinsCountList = freeSpinsCountList;
        }

        /// <summary>
        /// Animated counterpart of RestoreFreeSpinsCounters. AddRef keeps the runner's awaiter open
        /// until every changed slot has finished its animation. Changed slots animate one after
        /// another in slot order, and unchanged ones are skipped. Multiplier labels are not touched
        /// here.
        /// </summary>
        private async void UpdateFreeSpinsCounters(Awaiter<bool> awaiter)
        {
            awaiter.AddRef();

            var freeSpinsProgressiveList = GetProgressFeature(CurrentResponse);
            var freeSpinsProgressCountList = freeSpinsProgressiveList.Select(i => i.value).ToList();

            for (int i = 0; i < freeSpinsProgressCountList.Count; i++)
            {
                if (_previousProgressFreeSpinsCountList == null ||
                    freeSpinsProgressCountList[i] != _previousProgressFreeSpinsCountList[i])
                {
                    await _animationController.RunUpdateFreeSpinsCounterAnimationAsync(i,
                            freeSpinsProgressCountList[i].ToString());
                }
            }

            // Stored only after all animations finish, so the next comparison is made against what
            // the panel now shows.
            _previousProgressFreeSpinsCountList = freeSpinsProgressCountList;

            awaiter.Release();
        }

        /// <summary>
        /// With FeatureBetId 0 the saved defaults are returned. Otherwise the items matching the
        /// current BetId and FeatureBetValue are used as they are when their count equals the
        /// defaults' count. When the counts differ, each item is written over the default with the
        /// same progressId. Example: defaults with progressIds 2, 3, 5 and one current item with id
        /// 3 give default 2, current 3, default 5.
        /// </summary>
        private IList<ProgressItem> GetProgressFeature(SpinResponse response)
        {
            if (_defaultProgressFeatureList == null)
            {
                SaveDefaultProgress(response);
            }

            if (_betManager.FeatureBetId == 0)
            {
                return GetDefaultProgress();
            }

            // A copy, so the overlay below never alters the saved defaults.
            var updatedProgress = new List<ProgressItem>(_defaultProgressFeatureList);
            var currentProgress = GetCurrentProgress(response);

            if (_defaultProgressFeatureList.Count == currentProgress.Count)
            {
                return GetOrderedProgressItems(currentProgress);
            }

            foreach (var progressItem in currentProgress)
            {
                for (int i = 0; i < updatedProgress.Count; i++)
                {
                    if (progressItem.progressId == updatedProgress[i].progressId)
                    {
                        updatedProgress[i] = progressItem;
                    }
                }
            }

            return GetOrderedProgressItems(updatedProgress);
        }

        private List<ProgressItem> GetCurrentProgress(SpinResponse response)
        {
            return response.GetProgressFeature()
                .Where(i => i.id == _betManager.BetId && i.featureBet == _betManager.FeatureBetValue).ToList();
        }

        private void SaveDefaultProgress(SpinResponse response)
        {
            _defaultProgressFeatureList = response.GetDefaultProgressFeature();
        }

        private void UpdateMultipliers(IEnumerable<ProgressItem> freeSpinsProgressiveList)
        {
            // The progressId itself becomes the label: an item with progressId 3 shows "3x" in its
            // slot.
            var multiplierList = freeSpinsProgressiveList.Select((i) => i.progressId).ToList();

            for (int i = 0; i < multiplierList.Count; i++)
            {
                var multiplierText = $"{multiplierList[i]}x";
                _animationController.UpdateMultipliers(i, multiplierText);
            }
        }

        private void UpdateJackpot()
        {
            // Only the first progressive state is read, and its prize pool is floored before the
            // bet-based amount is added.
            var jackpot = Math.Floor(CurrentResponse.ProgressiveStates.First().coinsPrizePool);
            // For FeatureValue 2 and FeatureBetValue 10 this is 2 * 10 * 500 = 10000, which is
            // added to the pool before formatting with comma separators.
            var baseBet = _betManager.FeatureValue * _betManager.FeatureBetValue * 500;
            _animationController.UpdateJackpot((baseBet + jackpot).ToCommaSeparatedString());
        }

        private void UpdateFreeSpinsWinAmount()
        {
            var totalFreeSpins = this.CurrentResponse.TotalFreeSpins;
            // The current spin is counted as remaining: with 10 total and CurrentFreeSpins 3 the
            // panel gets "10" and "8".
            var spinLeft = totalFreeSpins - this.CurrentResponse.CurrentFreeSpins + 1;
            this._animationController.UpdateFreeSpinsWinAmount(totalFreeSpins.ToString(), spinLeft.ToString());
        }

        private IList<ProgressItem> GetOrderedProgressItems(IList<ProgressItem> progressItemList)
        {
            // Sorting by progressId fixes which panel slot each item occupies, so indexes line up
            // between the counter and multiplier updates.
            return progressItemList.OrderBy(i => i.progressId).ToList();
        }

        public void Handle(UpdateCount message)
        {
            UpdateFreeSpinsWinAmount();
        }

        public void Handle(BetChanged message)
        {
            RestoreFreeSpinsCounters();
            UpdateJackpot();
        }

        public void Handle(End message)
        {
            RestoreFreeSpinsCounters();
        }

        public override void Deinitialize()
        {
            // Removes the listener before base teardown, pairing with the AddListener in
            // Initialize.
            MachineEnvironment.EventAggregator.RemoveListener(this);
            base.Deinitialize();
        }
    }
}
