using System;

namespace TelmeRia.Slot.Slot.Slot90
{
    /// <summary>
    /// Helpers of Mermaid Fantasy (slot 90). GetRandomIndex draws one of the ordinary icons, which
    /// the icon enumerator puts where the reels hold an index it cannot show.
    /// </summary>
    static class MermaidFantasyUtils
    {
        private static readonly Random Random = new Random();

        public static int GetRandomIndex()
        {
            return MermaidFantasyConstats.ORDINARY_ICONS[Random.Next(MermaidFantasyConstats.ORDINARY_ICONS.Count)];
        }
    }
}
