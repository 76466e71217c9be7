/*
 * Holds one collectible entry: sticky icon count, header node position and prize.
 */
using System;

namespace TelmeRia.Slot.Slot.Slot134.Collectible
{
    class CollectibleItem
    {
        public int Index { get; set; }
        public int SceneIndex { get; set; }

        public int Prize { get; set; }
    }
}
