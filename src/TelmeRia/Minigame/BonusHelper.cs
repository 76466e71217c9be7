using System;
using System.Collections.Generic;
using Monosyne.Ext;

namespace TelmeRia.Minigame
{
    /// <summary>
    /// Figures the minigames show at their end: the finish formula (how the total win was made)
    /// and the win of the picks already made.
    /// </summary>
    public static class BonusHelper
    {
        /// <summary>
        /// The win as a multiple of the bet: a win of 5,000 on a bet of 100 reads "50 X 100 = 5,000".
        /// </summary>
        public static string GetFinishFormula(long totalWin, long totalBet)
        {
            return GetFinishFormula(totalWin, totalWin / totalBet, totalBet);
        }

        /// <summary>
        /// The win as the product of its two factors, in the order given: "first X second = win".
        /// </summary>
        public static string GetFinishFormula(long totalWin, long first, long second)
        {
            return first.ToCommaSeparatedString() + " X " + second.ToCommaSeparatedString() + " = " + totalWin.ToCommaSeparatedString();
        }

        /// <summary>
        /// What the picks won, a lost pick (negative value) counting as much as a won one. With one
        /// state per pick the states are in pick order; else they are indexed by board position.
        /// </summary>
        public static int GetTotalWinByUserChoices(List<int> selections, List<int> states)
        {
            var inPickOrder = selections.Count == states.Count;
            var total = 0;
            for (var i = 0; i < selections.Count; i++)
            {
                total += Math.Abs(inPickOrder ? states[i] : states[selections[i]]);
            }
            return total;
        }
    }
}
