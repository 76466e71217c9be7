/*
 * Sets the random filler symbols: engine 0 draws from the regular-spin fake icons, and other
 * engine indexes draw from the free-spin fake icons.
 */
using System;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot125.Config;

namespace TelmeRia.Slot.Slot.Slot125
{
    class Slot125IconEnumeratorComponent : MultiEngineIconEnumeratorComponent
    {
        private readonly Slot125Config _slotConfig;

        public Slot125IconEnumeratorComponent(Slot125Config slotConfig)
        {
            _slotConfig = slotConfig;
        }

        protected override Func<int, int> GetIconsRandomFunc(int index)
        {
            return i =>
            {
                // The array is chosen again on each call, and Random.Next's upper bound is
                // exclusive, so every entry is a possible result.
                var fakeRegularIcons = index == 0 ? _slotConfig.RegularSpinFakeIcons : _slotConfig.FreeSpinsFakeIcons;
                return fakeRegularIcons[Random.Next(0, fakeRegularIcons.Length)];
            };
        }
    }
}
