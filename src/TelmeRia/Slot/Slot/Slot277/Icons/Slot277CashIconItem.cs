/*
 * Cash icon label whose total price becomes the bet itself while the super-free-spins condition
 * holds; otherwise it falls back to the base pricing. Labels are the prefix followed by a
 * shortened form of the value.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.Components;
using Monosyne.Components;
using Slots.Common.Utils;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot277.Icons
{
    public class Slot277CashIconItem : CashIconItem
    {
        private readonly ICondition _isSuperFreeSpins;

        public Slot277CashIconItem(ICondition isSuperFreeSpins, int iconId, IList<GameComponent> texts, double price, string prefix) : base(iconId, texts, price, prefix)
        {
            _isSuperFreeSpins = isSuperFreeSpins;
        }

        protected override double GetTotalPrice(double bet)
        {
            // The condition is checked on every price request, so a change of mode applies from
            // the next calculation onward.
            if (_isSuperFreeSpins.IsSatisfied())
            {
                return bet;
            }

            return base.GetTotalPrice(bet);
        }

        protected override string Format(long value)
        {
            return Prefix + value.ToShortenedString(3, 1, "#.#");
        }
    }
}
