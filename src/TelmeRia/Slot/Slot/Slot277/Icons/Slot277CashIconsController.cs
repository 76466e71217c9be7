/*
 * Cash icon controller that creates Slot277CashIconItem instances. It hands each one the same
 * "IsSuperFreeSpins" condition, fetched once when the controller is built, so all items switch
 * pricing under the same rule.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.Components;
using Monosyne.Components;
using ReelsEngine;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot277.Icons
{
    public class Slot277CashIconsController : CashIconsController<Slot277CashIconItem>
    {
        private readonly ICondition _superFreeSpinsCondition;

        public Slot277CashIconsController(IConditionProvider conditionProvider)
        {
            _superFreeSpinsCondition = conditionProvider.GetCondition<ICondition>("IsSuperFreeSpins");
        }

        protected override Slot277CashIconItem CreateItem(IIconModel iconModel, int iconId, IList<GameComponent> text, double price, string prefix)
        {
            return new Slot277CashIconItem(_superFreeSpinsCondition, iconId, text, price, prefix);
        }
    }
}
