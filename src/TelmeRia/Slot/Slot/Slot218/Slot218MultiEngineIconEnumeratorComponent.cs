using System;
using TelmeRia.Slot.MultiEngine;

namespace TelmeRia.Slot.Slot.Slot218
{
    /// <summary>
    /// The icon enumerators of machine 218's pipeline (245, 288 and 290 use it too): an engine inactive at
    /// start shows made-up reels, drawn from the given icon range (both bounds included) on the regular
    /// engine and filled with the empty icon on the respin engines, whose cells stay empty until icons
    /// land in them.
    /// </summary>
    public class Slot218MultiEngineIconEnumeratorComponent : MultiEngineIconEnumeratorComponent
    {
        private readonly Range _randomIcons;
        private readonly int _emptyIconId;
        private readonly int _regularEngineIndex;

        public Slot218MultiEngineIconEnumeratorComponent(Range randomIcons, int emptyIconId, int regularEngineIndex = 0)
        {
            _randomIcons = randomIcons;
            _emptyIconId = emptyIconId;
            _regularEngineIndex = regularEngineIndex;
        }

        protected override Func<int, int> GetIconsRandomFunc(int index)
        {
            if (index != _regularEngineIndex)
                return reel => _emptyIconId;

            return reel => Random.Next(_randomIcons.Min, _randomIcons.Max + 1);
        }
    }
}
