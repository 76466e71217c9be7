/*
 * Holds one bet amount, and BetEquals compares against it with the IsDoubleEquals helper instead
 * of plain equality.
 */
using Slots.Common.Utils;

namespace TelmeRia.Shared.Slot.Models
{
    public class BetItemModel
    {
        public double BetValue { get; }

        public BetItemModel(double betValue)
        {
            BetValue = betValue;
        }

        public bool BetEquals(double bet) => BetValue.IsDoubleEquals(bet);
    }
}
