/*
 * Named jackpot tied to exactly two prize ids, with a counter that only goes up through Increase,
 * starting at zero.
 */
using System.Collections.Generic;

namespace TelmeRia.Minigame.MiniGame237
{
    public class MiniGame237Jackpot
    {
        public string Name { get; }
        public IReadOnlyList<int> PrizeIds { get; }
        public int Count { get; private set; }

        public MiniGame237Jackpot(string name, int firstId, int secondId)
        {
            Name = name;
            PrizeIds = new List<int> { firstId, secondId };
        }

        public void Increase()
        {
            Count++;
        }
    }
}
