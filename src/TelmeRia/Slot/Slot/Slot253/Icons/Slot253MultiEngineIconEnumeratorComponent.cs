/*
 * Supplies a random icon generator for each reel engine. The configured regular engine draws ids
 * between the first and last entries of RegularIconIds. Every other engine always yields the empty
 * icon id.
 */
using System;
using System.Linq;
using TelmeRia.Shared;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot253;

namespace TelmeRia.Slot.Slot.Slot253.Icons
{
    internal class Slot253MultiEngineIconEnumeratorComponent : MultiEngineIconEnumeratorComponent
    {
        private readonly Slot253Config _config;
        public Slot253MultiEngineIconEnumeratorComponent(Slot253Config config)
        {
            _config = config;
        }

        protected override Func<int, int> GetIconsRandomFunc(int index)
        {
            if (index == _config.RegularEngineIndex)
            {
                // The bounds come from the first and last list entries, so the order of
                // RegularIconIds decides the range.
                return i => Random.Next(_config.RegularIconIds.First(), _config.RegularIconIds.Last());
            }
            return i => _config.EmptyIconId;
        }
    }
}
