/*
 * Fills base or initial respin reels, and picks a random icon per engine index.
 */
namespace TelmeRia.Slot.Slot.Slot262.StickyIcons.RandomReels
{
    internal interface ISlot262RandomReelsProvider
    {
        void SetRandomBaseReels();
        void SetInitialRespinReels();
        int GetRandomIcon(int engineIndex);
    }
}
