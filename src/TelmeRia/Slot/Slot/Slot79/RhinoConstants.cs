/*
 * Icon index groups for this slot. Each of RHINO_ICONS, BONUS_ICONS and WILD_ICONS lists every
 * index of its group, and the matching ORIGIN_ constant names that group's first entry.
 * CUSTOM_ON_FS_ICONS is the set that bonus positions are drawn from on the initial reels.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot79
{
    internal class RhinoConstants
    {
        public const int ICON_OFFSET = 14;
        public const int ORIGIN_BONUS_ICON_INDEX = 1;
        public const int ORIGIN_WILD_ICON_INDEX = 2;
        public const int ORIGIN_RHINO_ICON_INDEX = 3;

        public static readonly List<int> RHINO_ICONS = new List<int>() { 3, 17 };
        public static readonly List<int> BONUS_ICONS = new List<int>() { 1, 16 };
        public static readonly List<int> WILD_ICONS = new List<int>() { 2, 14, 15 };
        public static readonly List<int> CUSTOM_ON_FS_ICONS = new List<int>() { 4, 5, 6, 7 };
    }
}
