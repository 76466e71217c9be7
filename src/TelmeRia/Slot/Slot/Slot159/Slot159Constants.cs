using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot159
{
    /// <summary>
    /// Slot159's icons (this build's ids: no file gives them): the long icons, each as tall as the machine's one
    /// reel; the icons that play their landing animation when they land, the long ones; and the icons that land
    /// without one, which also fill the cells next to a long icon cut by the window.
    /// </summary>
    internal static class Slot159Constants
    {
        public static readonly List<int> LongIcons = new List<int> { 1, 2, 3 };

        public static readonly List<int> LandedIcons = LongIcons;

        public static readonly List<int> NotLandedIcons = new List<int> { 4, 5, 6, 7, 8, 9, 10 };
    }
}
