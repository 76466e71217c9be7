/*
 * Sticky icon contract: asynchronously load all or current sticky icons, stick per reel, show and
 * enable all, start and finish animations, and unsticking.
 */
using System.Threading.Tasks;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot264.StickyIcons
{
    public interface ISlot264StickyController
    {
        Task LoadAllStickyIcons();
        
        void StickIconsForReel(int reel);

        Task LoadStickyIcons();

        void ShowAllStickyIcons();

        void EnableAllStickyIcons();

        AbstractIntervalAction GetStartAnimation();
        AbstractIntervalAction GetFinishAnimation();
        
        void UnStickIcons();
    }
}
