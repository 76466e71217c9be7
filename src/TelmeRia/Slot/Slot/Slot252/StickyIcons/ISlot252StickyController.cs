/*
 * Manages respin sticky icons: initial respin reels, sticking all icons or per reel (normal and
 * giant), black pearl and jackpot win animations, then unsticking.
 */
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot252.StickyIcons
{
    internal interface ISlot252StickyController
    {
        void SetInitialRespinReels();
        
        void StickAllIcons();
        void StickIconsForReel(int reel);
        void StickGiantIconsForReel(int reel);
        AbstractIntervalAction GetBlackPearlsWinAnimation(int zoneId);
        AbstractIntervalAction GetShowJackpotWinAnimation();
        
        void UnStickIcons();
    }
}
