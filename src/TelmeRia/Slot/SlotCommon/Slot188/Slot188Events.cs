using System.Collections.Generic;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.SlotCommon.Slot188
{
    /// <summary>
    /// Messages of slot 188's bingo and jackpots.
    /// </summary>
    public static class Slot188Events
    {
        /// <summary>
        /// The bonus game ended with BananaCount bananas collected.
        /// </summary>
        public class BananaReceived
        {
            public int BananaCount { get; }

            public BananaReceived(int bananaCount)
            {
                BananaCount = bananaCount;
            }
        }

        /// <summary>
        /// The current value of every jackpot, by jackpot id.
        /// </summary>
        public class BingoJackpotsUpdated
        {
            public IList<double> JackpotValues { get; }

            public BingoJackpotsUpdated(IList<double> jackpotValues)
            {
                JackpotValues = jackpotValues;
            }
        }

        /// <summary>
        /// The spin brought the dynamic icon Icon.
        /// </summary>
        public class DynamicIconReceived
        {
            public DynamicIcon Icon { get; }

            public DynamicIconReceived(DynamicIcon icon)
            {
                Icon = icon;
            }
        }

        /// <summary>
        /// A won jackpot has been shown.
        /// </summary>
        public class AfterJackpotWin
        {
        }
    }
}
