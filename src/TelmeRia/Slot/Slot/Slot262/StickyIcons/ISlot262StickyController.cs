/*
 * Sticks icons for every reel or for one reel, and unsticks them.
 */
namespace TelmeRia.Slot.Slot.Slot262.StickyIcons
{
    internal interface ISlot262StickyController
    {
        void StickAllIcons();
        void StickIconsForReel(int reel);
        
        void UnStickIcons();
    }
}
