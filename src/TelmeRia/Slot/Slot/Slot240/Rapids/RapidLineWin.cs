/*
 * Holds the prize for one rapid count: bet times line count times a multiplier, plus a progressive
 * prize pool, rounded. Updating from a progressive state refreshes the pool and multiplier before
 * recomputing. The other calls recompute with a new bet or with the pool zeroed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Slots.Common.API.Model.Machine;
namespace TelmeRia.Slot.Slot.Slot240.Rapids
{
    public class RapidLineWin
    {
        private readonly int _linesCount;
        public double PrizePool { get; protected set; }
        public double Multiplier { get; protected set; }
        public double WinAmount { get; protected set; }
        
        public RapidLineWin(int linesCount)
        {
            _linesCount = linesCount;
        }

        public void Update(ProgressiveState state, double bet)
        {
            PrizePool = state.coinsPrizePool;
            if (state.checkpoints != null)
            {
                // If checkpoints is null, the previous multiplier stays, and it is 0 before the
                // first set. If no checkpoint has the key, the multiplier becomes 1.0.
                Multiplier = GetCheckpointValue(state.checkpoints, "COLLECT_TOTAL_BET_MULTIPLIER_PRIZE") ?? 1.0;
            }
            UpdateWinAmount(bet);
        }

        public void Update(double bet)
        {
            UpdateWinAmount(bet);
        }
        public void ResetPrizePool(double bet)
        {
            PrizePool = 0;
            UpdateWinAmount(bet);
        }

        private void UpdateWinAmount(double bet)
        {
            // Bet 2, 50 lines, multiplier 3 and pool 120.4 give 300 + 120.4 = 420.4, rounded to
            // 420; Math.Round sends .5 to the even neighbour.
            WinAmount = Math.Round(bet * _linesCount * Multiplier + PrizePool);   
        }

        private double? GetCheckpointValue(List<ProgressiveCheckpoint> checkpoints, string key)
        {
            if (checkpoints == null)
            {
                return null;
            }

            // SingleOrDefault throws if more than one checkpoint carries the key.
            var checkpoint = checkpoints.SingleOrDefault(x => x.winType == key);

            return checkpoint?.ValueAsDouble();
        }
    }
}
