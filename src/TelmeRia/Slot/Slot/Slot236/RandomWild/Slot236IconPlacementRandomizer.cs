using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Slot.Slot236.RandomWild
{
    /// <summary>
    /// The order in which the random wilds are placed: the positions shuffled.
    /// </summary>
    public class Slot236IconPlacementRandomizer
    {
        private readonly Random _random = new Random();

        public IList<IconIndex> Randomize(IList<IconIndex> icons)
        {
            return icons.OrderBy(_ => _random.Next()).ToList();
        }
    }
}
