/*
 * Drives the left and right side lights and the bonus light from progressive bar states.
 * Initialize sets the side lights from the start-game response. Run refreshes them on every spin
 * and, when the current response is a bonus, lights the centre, left or right bonus light
 * depending on which bars were full. While the bonus light animates, Run holds a reference on the
 * runner's awaiter. BonusStart clears all the lights until the next Run sets the side lights
 * again.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon.Slot153;
using Slots.Common.API.Model.Machine;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot214.Features
{
    class Slot214BonusIndicatorComponent : ListenerSlotComponent, IRunnerComponent, IListener<Slot153Events.BonusStart>
    {
        private Slot214BonusIndicatorController _indicator;
        private readonly List<int> _leftIds;
        private readonly List<int> _rightIds;

        public Slot214BonusIndicatorComponent()
        {
            // Only the largest id of each list is read later, through Max(), so both constant
            // lists must be non-empty or Max throws InvalidOperationException.
            _leftIds = Slot214Constants.LeftProgressiveIds.OrderByDescending(x => x).ToList();
            _rightIds = Slot214Constants.RightProgressiveIds.OrderByDescending(x => x).ToList();
        }

        public override void Initialize()
        {
            base.Initialize();
            _indicator = new Slot214BonusIndicatorController(MachineEnvironment.SlotScene);
            _indicator.Initialize();
            // Slot id 0 is the left light and slot id 1 is the right one, matching the two lists.
            SetLightValue(StartGameResponse, 0, _leftIds);
            SetLightValue(StartGameResponse, 1, _rightIds);
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            // Returns before AddRef, so the runner does not wait on spins that follow a response
            // with free spins.
            if (PreviousResponse != null && PreviousResponse.FreeSpins.Count > 0) return;
            // The reference is taken before the first await and released at the end, so the runner
            // waits until the bonus light animation finishes.
            awaiter.AddRef();
            SetLightValue(CurrentResponse, 0, _leftIds);
            SetLightValue(CurrentResponse, 1, _rightIds);
            if (CurrentResponse.IsBonus && PreviousResponse != null)
            {
                // Completion is read from the previous response, which holds the bar state that
                // caused the bonus; the bonus light is skipped when there is no previous response.
                var isLeftProgressCompleted = IsProgressCompleted(PreviousResponse, _leftIds.Max());
                var isRightProgressComplete = IsProgressCompleted(PreviousResponse, _rightIds.Max());
                // Both bars full lights the centre; exactly one full lights that side; neither
                // full lights nothing.
                if (isLeftProgressCompleted && isRightProgressComplete)
                {
                    await _indicator.SetBonusCenterLightAsync();
                }
                else if (isLeftProgressCompleted)
                {
                    await _indicator.SetBonusLeftLightAsync();
                }
                else if (isRightProgressComplete)
                {
                    await _indicator.SetBonusRightLightAsync();
                }
            }
            awaiter.Release();
        }

        private void SetLightValue(SpinResponse response, int slotId, List<int> progressionIds)
        {
             var isProgressBarFull = IsProgressCompleted(response, progressionIds.Max());
            _indicator.SetSideLight(slotId, isProgressBarFull);
        }

        private bool IsProgressCompleted(SpinResponse response, int id)
        {
            // Single throws unless the response carries exactly one progressive state with this
            // id.
            var progressiveState = response.GetProgressiveStates().Single(x => x.id == id);
            // A bar counts as full only on exact equality; for example, 10 of 10 is full and 9 of
            // 10 is not.
            return progressiveState.currentProgress == progressiveState.progressiveSize;
        }

        public void Handle(Slot153Events.BonusStart message)
        {
            _indicator.ResetBonusIndicator();
            _indicator.ResetSideLight();
        }
    }
}
