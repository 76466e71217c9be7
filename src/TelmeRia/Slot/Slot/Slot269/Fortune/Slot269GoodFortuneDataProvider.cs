/*
 * Decides, each time it is queried, whether the Good Fortune feature fires: a random roll against
 * a percentage, gated by the GoodFortune condition.
 */
using System;
using TelmeRia.Core.Conditions;

namespace TelmeRia.Slot.Slot.Slot269.Fortune
{
    internal class Slot269GoodFortuneDataProvider : ISlot269GoodFortuneDataProvider
    {
        private readonly int _probability;
        private readonly Random _random = new Random();
        private readonly IConditionProvider _conditions;

        /// <summary>
        /// Next(0, 100) yields 0 to 99, so the default of 50 gives a 50% chance. The condition is
        /// checked only when the roll passes, and every read rolls again.
        /// </summary>
        public bool IsFeatureActive => _random.Next(0, 100) < _probability && IsAvailable();

        public Slot269GoodFortuneDataProvider(IConditionProvider conditions, int probability = 50)
        {
            _conditions = conditions;
            _probability = probability;
        }

        private bool IsAvailable()
        {
            return _conditions.GetCondition<ICondition>("GoodFortune").IsSatisfied();
        }
    }
}
