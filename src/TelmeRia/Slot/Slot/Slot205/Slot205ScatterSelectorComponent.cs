/*
 * Rewrites each new spin response to match the free-spin mode earned from the progressives. On
 * entry to InitGame or MakeRequest it first announces the next mode and the steps left to reach
 * it. It then computes the current mode from the minor and main progressives and stores it in
 * freeSpinModeId. For any mode other than Default, it replaces every Scatter4IconId in the view
 * reels with that mode's scatter. Modes apply only while the progressive component reports the
 * feature active.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot205
{
    internal class Slot205ScatterSelectorComponent : SlotComponent
    {
        private readonly Slot205ProgressiveComponent _progressive;
        /// <summary>
        /// Default has no entry, which is why ChangeIcon is called only for the three listed modes.
        /// </summary>
        private readonly Dictionary<FreeSpinMode, int> _modeIcons = new Dictionary<FreeSpinMode, int>
        {
            {FreeSpinMode.Super, Slot205Constants.SuperScatterId},
            {FreeSpinMode.Ultra, Slot205Constants.UltraScatterId},
            {FreeSpinMode.Final, Slot205Constants.FinalScatterId}
        };

        public Slot205ScatterSelectorComponent(Slot205ProgressiveComponent progressive)
        {
            _progressive = progressive;
        }

        public override void Subscribe()
        {
            base.Subscribe();

            GameStateMachine.InitGame.ParamedEntered += OnNewResponse;
            GameStateMachine.MakeRequest.ParamedEntered += OnNewResponse;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.ParamedEntered -= OnNewResponse;
                GameStateMachine.MakeRequest.ParamedEntered -= OnNewResponse;
            }

            base.Unsubscribe();
        }

        private void OnNewResponse(SpinResponse current, SpinResponse previous)
        {
            if (current == null)
            {
                return;
            }

            UpdateNextFreeSpinMode(current);

            var mode = GetFreeSpinsMode(current);
            // The response is changed in place, so later readers see the mode and the swapped
            // icons.
            current.freeSpinModeId = ((int) mode);
            if (mode != FreeSpinMode.Default)
            {
                ChangeIcon(current.ViewReels, _modeIcons[mode]);
            }
        }

        private FreeSpinMode GetFreeSpinsMode(SpinResponse spinResponse)
        {
            // Missing progressive states or an inactive feature always give Default.
            if (spinResponse?.ProgressiveStates == null || !_progressive.IsFeatureActive)
            {
                return FreeSpinMode.Default;
            }

            var progress = spinResponse.GetProgressValue(Slot205Constants.MinorProgressiveId);
            var flamingoProgress = spinResponse.GetProgressValue(Slot205Constants.MainProgressiveId);
            // Only a minor value of exactly 5 or exactly 10 selects a mode; for example, 7 gives
            // Default.
            var mode = (progress) switch
            {
                Slot205Constants.SuperProgressiveValue => FreeSpinMode.Super,
                Slot205Constants.UltraProgressiveValue => FreeSpinMode.Ultra,
                _ => FreeSpinMode.Default
            };
            // A main progressive value of 10 overrides the result to Final, whatever the minor
            // value.
            if (flamingoProgress == Slot205Constants.MaximumMultiplierValue)
            {
                mode = FreeSpinMode.Final;
            }

            return mode;
        }

        private void ChangeIcon(List<List<int>> reelIcons, int newIcon)
        {
            foreach (var reel in reelIcons)
            {
                for (var i = 0; i < reel.Count; i++)
                {
                    if (reel[i] == Slot205Constants.Scatter4IconId)
                    {
                        reel[i] = newIcon;
                    }
                }
            }
        }

        private void UpdateNextFreeSpinMode(SpinResponse response)
        {
            string stateId = null;
            // A main value of 9 announces final and anything else announces ultra; the minor check
            // below can still replace either with super.
            stateId = response.GetProgressValue(Slot205Constants.MainProgressiveId) ==
                      Slot205Constants.LastProgressiveRange
                ? Slot205Constants.FinalStateId
                : Slot205Constants.UltraStateId;
            var minorProgressValue = response.GetProgressValue(Slot205Constants.MinorProgressiveId);
            // For example, a minor value of 3 gives 5 - 3 = 2 steps to super, and 7 gives 10 - 7 =
            // 3 steps to ultra.
            var count = (minorProgressValue >= Slot205Constants.SuperProgressiveValue)
                ? (Slot205Constants.UltraProgressiveValue - minorProgressValue)
                : (Slot205Constants.SuperProgressiveValue - minorProgressValue);
            if (minorProgressValue < Slot205Constants.SuperProgressiveValue)
            {
                stateId = Slot205Constants.SuperStateId;
            }

            // Sent synchronously. The info panel switches the wager state from this message.
            MachineEnvironment.EventAggregator.SendMessage(
                new Slot205Events.FreeSpinsModeUpdated(stateId, count, _progressive.IsFeatureActive));
        }
    }
}
