using System.Collections.Generic;

namespace TelmeRia.Slot.SlotCommon.Slot163
{
    /// <summary>
    /// The monster book of slot 163: for each page, the state name of each card by card index, and
    /// the delays of its animations.
    /// </summary>
    public class Slot163MonsterBookConfig
    {
        public Dictionary<int, string>[] CardStates { get; set; } = new Dictionary<int, string>[0];
        public int DelayAfterAllCardsOpened { get; set; }
        public double DelayBeforeWinFly { get; set; }
        public double DelayForFinishAnimations { get; set; }
    }
}
