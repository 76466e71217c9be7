/*
 * Adjusts this slot's footer around free spins. During a free-spin round, reel stop and
 * deceleration put the footer into busy states instead of running the base handling. On free-spin
 * start, on recovery and on bet changes, the total-bet display is replaced by an average bet from
 * the response provider when the free-spin mode qualifies. Free-spin end puts back the bet
 * manager's total. Whether a mode qualifies is read from Slot231SharedConsts.FreeSpinsFreatures,
 * which maps a free-spin mode id to its feature list.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Slot.Slot137.Footer;
using TelmeRia.Slot.Slot.Slot214;
using TelmeRia.Slot.Slot.Slot231.DataProvider;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Components;
using Monosyne.Core;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Events;
using ReelNetAPI = TelmeRia.Core.ReelNetAPI;
using ReelNetApiFreeSpinMode = TelmeRia.Core.ReelNetAPI.FreeSpinMode;
using TelmeRia.Slot.Slot.Slot231;
using Events = TelmeRia.Slot.Events;
using TelmeRia.Slot.Interfaces;
using TelmeRia.Core.EventArgs.Machine;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotCommon.Slot231;

namespace TelmeRia.Slot.Slot.Slot231
{
    internal class Slot231FooterComponent : Slot137FooterComponent
    {
        private readonly ISlot231ResponseProvider _responseProvider;

        public Slot231FooterComponent(ISlot231ResponseProvider responseProvider)
        {
            _responseProvider = responseProvider;
        }

        public override void Handle(Events.ReelsEvents.Stop message)
        {
            // A null previous response makes the lifted comparison false, so a spin with no prior
            // response falls through to the base handler.
            if (GameStateMachine.Stop.PreviousResponse?.FreeSpins.Count > 0)
            {
                _footer.ToBusySpin();
            }
            else
            {
                base.Handle(message);
            }
        }

        public override void Handle(Events.ReelsEvents.Decelerate message)
        {
            var currentResponse = GameStateMachine.Stop.CurrentResponse;
            var previousResponse = GameStateMachine.Stop.PreviousResponse;
            // Base handling runs only when neither the current nor the previous response has free
            // spins. Free spins on either side switch the footer to busy-stop.
            if (currentResponse.FreeSpins.Count == 0 && previousResponse.FreeSpins.Count ==0)
            {
                base.Handle(message);
            }
            else
            {
                _footer.ToBusyStop();
            }
        }
        
        public override void Handle(Recovery message)
        {
            base.Handle(message);
            // Called after the base handler, so when the average-bet total applies it is the value
            // left on the footer.
            SetFreeSpinsBet(message.FreeSpinModeId);
        }

        public override void Handle(Start message)
        {
            base.Handle(message);
            SetFreeSpinsBet(message.FreeSpinModeId);
        }
        
        public override void Handle(End message)
        {
            base.Handle(message);
            // Restores the regular total from the bet manager and replaces any average-bet total
            // shown during the round.
            _footer.SetTotalBet(MachineEnvironment.BetManager.TotalFeatureValue);
        }

        public override void Handle(Events.BetEvents.BetAndLinesChanged message)
        {
            base.Handle(message);
            // Uses the mode id of the current response, so the average-bet total is reapplied
            // after a bet change inside a qualifying round.
            SetFreeSpinsBet(_responseProvider.Current.FreeSpinsMode);
        }
        
        private void SetFreeSpinsBet(int freeSpinsId)
        {
            // Nothing is set when the mode does not qualify or the average bet is zero or below.
            // The footer then keeps the value from the base handler.
            if (IsPlayingOnAverageBet(freeSpinsId))
            {
                if (_responseProvider.Current.AverageBet > 0)
                {
                    // The average bet is scaled by the line count and rounded down. For example,
                    // 1.25 × 50 lines = 62.5, which floors to 62.
                    var collectedAverageBetSum =
                        (long) System.Math.Floor(_responseProvider.Current.AverageBet * MachineEnvironment.BetManager.LinesCount);
                    _footer.SetTotalBet(collectedAverageBetSum);
                }
            }
        }

        private bool IsPlayingOnAverageBet(int freeSpinsId)
        {
            var isTallWildsFreeSpins = false;
            // A mode qualifies only when its feature list has more than one entry. An id missing
            // from the map returns false instead of throwing.
            if (Slot231SharedConsts.FreeSpinsFreatures.ContainsKey(freeSpinsId))
            {
                isTallWildsFreeSpins = Slot231SharedConsts.FreeSpinsFreatures[freeSpinsId].Count > 1;
            }

            return isTallWildsFreeSpins;
        }
    }
}
