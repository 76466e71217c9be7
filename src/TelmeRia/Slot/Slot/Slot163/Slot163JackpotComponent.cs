/*
 * Jackpot component, built on the Slot125 one, whose jackpot bet is the server-reported average
 * bet times the current line count. Each parsed response with a positive average bet moves the
 * current average into _oldAverageBet and stores the new one. A spin update that finds the two
 * more than 0.1 apart first runs a non-spin recalculation and then the normal update. Free-spin
 * button setup, bet-change handling and jackpot panel clicks do nothing here.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using TelmeRia.Slot.Slot.Slot125.Jackpot;
using Slots.Common.ShiftedCounter;
using BetEvents = TelmeRia.Slot.Events.BetEvents;

namespace TelmeRia.Slot.Slot.Slot163
{
    internal class Slot163JackpotComponent : Slot125JackpotComponent
    {
        private double _oldAverageBet;
        /// <summary>
        /// Starts at 1, so before any response carries a positive average bet GetBet returns just
        /// the line count.
        /// </summary>
        private double _averageBet = 1;

        public Slot163JackpotComponent(IList<int> jackpotProgressiveIds, IJackpotConfig slotConfig) : base(jackpotProgressiveIds, slotConfig)
        {
        }

        protected override double GetBet()
        {
            return _averageBet * MachineEnvironment.BetManager.LinesCount;
        }

        protected override void ParseProgressiveStates(SpinResponse spinResult, bool onStart = false)
        {
            base.ParseProgressiveStates(spinResult, onStart);

            // A zero or negative AverageBet leaves both fields unchanged, so the last known
            // average stays in use.
            if (spinResult.AverageBet > 0)
            {
                _oldAverageBet = _averageBet;
                _averageBet = spinResult.AverageBet;
            }
        }

        protected override void UpdateJackpots(bool onSpin)
        {
            // The non-short-circuit & still needs both sides true. Example: old 1.0 and new 1.5
            // differ by 0.5, so a spin update recalculates first. The gap remains until the next
            // parse with a positive average bet, so later spin updates before then also
            // recalculate.
            if (Math.Abs(_oldAverageBet - _averageBet) > 0.1f & onSpin)
            {
                //  recalculate jackpots
                base.UpdateJackpots(onSpin: false);
            }

            base.UpdateJackpots(onSpin);
        }

        protected override void InitializeFreeSpinsButtons()
        {
        }

        /// <summary>
        /// The empty override means bet changes trigger nothing here, and jackpot values follow the
        /// response average bet through GetBet.
        /// </summary>
        public override void Handle(BetEvents.BetChanged message)
        {
        }

        protected override void OnJackpotPanelButtonClicked()
        {
        }

        protected override CellPropsProvider GetCellPropsProvider()
        {
            // Adds a 0.15 shift for the '1' character on top of the base provider's cell
            // properties.
            return base.GetCellPropsProvider().WithCellShift('1', 0.15f);
        }
    }
}
