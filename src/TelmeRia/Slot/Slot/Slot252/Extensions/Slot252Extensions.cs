/*
 * Computes a mega jackpot payout from a spin's progressive state: a checkpoint multiplier times
 * the bet, plus the coin prize pool.
 */
using System;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot252.Extensions
{
    internal static class Slot252Extensions
    {
        public static long GetMegaJackpotWin(this SpinResponse response, int jpId, long bet)
        {
            var progressiveState = response.GetProgressiveState(jpId);

            // Without this checkpoint the spin has no mega jackpot win, so 0 is returned.
            if (!progressiveState.TryGetCheckpoint("COLLECT_TOTAL_BET_MULTIPLIER_TO_CALCULATE_SPIN_RESULT", out var checkpoint))
            {
                return 0;
            }
            
            // The value has to be rounded
            var megaJackpotWin = Math.Round(checkpoint.ValueAsDouble() * bet + progressiveState.coinsPrizePool);
            return (long)megaJackpotWin;
        }
    }
}
