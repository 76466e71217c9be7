/*
 * Adapts the inherited jackpot behaviour for this slot: it skips free spin button setup, restarts
 * jackpot animations when respins start or a bonus finishes, and treats remaining respins as one
 * more reason to stop counters.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Slot.Slot125.Config;
using TelmeRia.Slot.Slot.Slot125.Jackpot;
using TelmeRia.Slot.Slot.Slot163;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Slots.Common;
using Slots.Common.Utils;
using RespinEvents = TelmeRia.Slot.Events.RespinEvents;

namespace TelmeRia.Slot.Slot.Slot189
{
    internal class Slot189JackpotComponent : Slot163JackpotComponent, IListener<RespinEvents.Start>
    {
        public Slot189JackpotComponent(IList<int> jackpotProgressiveIds, IJackpotConfig slotConfig) : base(jackpotProgressiveIds, slotConfig)
        { }

        /// <summary>
        /// Left empty, so the base button setup does not run.
        /// </summary>
        protected override void InitializeFreeSpinsButtons()
        {

        }

        /// <summary>
        /// Runs when respins begin, including on the start messages sent by the respin animation
        /// component.
        /// </summary>
        public void Handle(RespinEvents.Start message)
        {
            StartJackpotsAnimations(true);
        }

        public override void Handle(SlotEvents.BonusFinished e)
        {
            // The current stop response decides the argument, which is true when that response
            // still carries a bonus, scatter, free spins or respins.
            StartJackpotsAnimations(IsNeedToStopCounters(GameStateMachine.Stop.CurrentResponse));
        }

        protected override void OnFreeSpinsStarted(int count)
        {
            // Each item's previous value is synced to its current one before the animations start.
            JackpotItems.ForEach(x => x.PrevValue = x.CurValue);
            InitialFreeSpinsCount = count;
            StartJackpotsAnimations(doNotCount: true);
        }

        protected override bool IsNeedToStopCounters(SpinResponse current)
        {
            // Example: a response with no bonus, no scatter and no free spins but a ReSpinCount of
            // 2 still returns true.
            return current.IsBonus || current.IsScatter || current.FreeSpins.Count > 0 || current.ReSpinCount>0;
        }
    }
}
