/*
 * Configuration data that pairs one reel size with a list of reel indices.
 */
using System.Collections.Generic;
using Monosyne;

namespace TelmeRia.Slot.Components.LockItLink.Config
{
    public class RectFakeReelItem
    {
        public Size ReelSize { get; set; }
        public IList<int> Reels { get; set; }

    }
}
