using System;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot134
{
    /// <summary>
    /// Draws the random icons that replace the server's fake icons. GetRandomIcon follows
    /// System.Random: minIcon is included, maxIcon is not; GetRandomIconByAmount(7, 6) gives one
    /// of 7..12.
    /// </summary>
    public static class RandomIconHelper
    {
        private static readonly Random Random = new Random();

        public static int GetRandomIcon(int minIcon, int maxIcon)
        {
            return Random.Next(minIcon, maxIcon);
        }

        public static int GetRandomIconByAmount(int minIcon, int iconsAmount)
        {
            return GetRandomIcon(minIcon, minIcon + iconsAmount);
        }
    }
}
