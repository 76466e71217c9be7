/*
 * Computes Slot185 jackpot values as the prize pool plus a fixed multiple of the line count times
 * the average bet. The average bet is refreshed each time progressive states are parsed. The
 * component remembers each jackpot's previous value, and counters stop only when all three
 * jackpots fell. The free-spins buttons and bet-change handling of the base component are switched
 * off.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Slot.Slot125.Jackpot;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using BetEvents = TelmeRia.Slot.Events.BetEvents;

namespace TelmeRia.Slot.Slot.Slot185
{
    internal class Slot185JackpotComponent : Slot125JackpotComponent
    {
        private readonly int _linesCount;
        private double _averageBet;
        
        /// <summary>
        /// There is one multiplier per jackpot index 0 to 2. An index outside this range throws.
        /// </summary>
        private readonly int[] _jackpotsMult = {50, 150, 1000};
        private readonly double[] _lastJackpots = new double[3];
        private readonly bool[] _isSmallerThanPreviousJackpot = new bool[3];

        public Slot185JackpotComponent(IList<int> jackpotProgressiveIds, IJackpotConfig slotConfig, int linesCount): base(jackpotProgressiveIds, slotConfig)
        {
            _linesCount = linesCount;
        }

        protected override void InitializeFreeSpinsButtons()
        {
            // no jackpot collect button since they are protected
        }

        protected override void ParseProgressiveStates(SpinResponse spinResult, bool onStart = false)
        {
            base.ParseProgressiveStates(spinResult, onStart);
            
            // A null response keeps the previous average bet.
            if (spinResult is null)
            {
                return;
            }

            _averageBet = spinResult.AverageBet;
        }

        protected override double GetJackpotValue(int jackpotIndex, double prizePool, double totalBetMultiplier)
        {
            // Example: prize pool 1000, 50 lines, average bet 2 and index 1 give 1000 + 50*2*150 =
            // 16000.
            double newValue = prizePool + _linesCount * _averageBet * _jackpotsMult[jackpotIndex];
            // The stored values start at 0, so a positive first value never counts as smaller.
            _isSmallerThanPreviousJackpot[jackpotIndex] = newValue < _lastJackpots[jackpotIndex];
            _lastJackpots[jackpotIndex] = newValue;
            
            return newValue;
        }

        protected override bool IsNeedToStopCounters(SpinResponse current)
        {
            // Returns true only when every one of the three jackpots shrank on its latest
            // computation.
            return _isSmallerThanPreviousJackpot.All(x => x);
        }

        public override void Handle(BetEvents.BetChanged message)
        {
            // nothing to do in 185 while bet is changing
        }
    }
}
