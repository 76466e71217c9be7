/*
 * Supplies the multi-engine icon enumerator with random icons from the Slot262 random-reels
 * provider, one random function per engine index.
 */
using System;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.RandomReels;

namespace TelmeRia.Slot.Slot.Slot262.IconEnumerator
{
    internal class Slot262IconEnumeratorComponent : MultiEngineIconEnumeratorComponent
    {
        private readonly ISlot262RandomReelsProvider _randomReelsProvider;

        public Slot262IconEnumeratorComponent(ISlot262RandomReelsProvider randomReelsProvider)
        {
            _randomReelsProvider = randomReelsProvider;
        }

        protected override Func<int, int> GetIconsRandomFunc(int index)
        {
            // The lambda ignores its argument i and always passes the captured engine index, so
            // each engine's function draws only by that index.
            return i => _randomReelsProvider.GetRandomIcon(index);
        }
    }
}
