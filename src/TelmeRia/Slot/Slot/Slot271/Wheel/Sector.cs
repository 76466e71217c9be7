/*
 * A wheel sector that displays a prize's reward as its value scaled by the total bet.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot248.Train;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot271.Wheel
{
    internal class Sector : Carriage
    {
        public Sector(AbstractNode car, IReadOnlyList<WheelPrizeView> prizeView) : base(car, prizeView)
        {
        }

        public override string FormatReward(WheelPrize prize)
        {
            // For example, a value of 5 with a total bet of 200 gives 1000, shown comma-separated.
            return (prize.Value * _totalBet).ToCommaSeparatedString();
        }
    }
}
