/*
 * Describes a vertical run of identical tall icons on one reel: the start row, the icon id and the
 * run length.
 */
namespace TelmeRia.Slot.Slot.Slot210.IdleIconsAnimation
{
    internal class IconPlacementDescription
    {
        public int FirstLine;
        public int IconId;
        public int Count;
    }
}
