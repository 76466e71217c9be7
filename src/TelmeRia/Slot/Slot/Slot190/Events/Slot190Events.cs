/*
 * Message types for this slot's event aggregator: a bonus end that carries its win amount, and a
 * jackpot win that extends the Slot171 jackpot event with an Awaiter<long>.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon.Slot171;

namespace TelmeRia.Slot.Slot.Slot190.Events
{
    public class Slot190Events
    {
        public class BonusFinished
        {
            public double WinAmount { get; }

            public BonusFinished(double winAmount)
            {
                WinAmount = winAmount;
            }
        }

        public class JackpotWin : Slot171Events.BonusJackpotWin
        {
            public Awaiter<long> Awaiter { get; }

            public JackpotWin(int jackpotId, Awaiter<long> awaiter)
                : base(jackpotId)
            {
                Awaiter = awaiter;
            }
        }
    }
}
