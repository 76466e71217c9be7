/*
 * Returns the jackpot popup as a list of interval actions forming a sequence.
 */
using System.Collections.Generic;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot264.Jackpot
{
    public interface IJackpotWinPopupController
    {
        IList<AbstractIntervalAction> GetJackpotPopupSequence();
    }
}
