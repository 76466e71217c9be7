/*
 * Returns interval actions for respin start, per-zone show and unlock, and hiding all zones; also
 * offers an awaitable mega jackpot win attempt and random base reels.
 */
using System.Threading.Tasks;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot252.RespinAnimation
{
    internal interface ISlot252RespinAnimationController
    {
        AbstractIntervalAction GetRespinsStartAnimation();
        AbstractIntervalAction GetShowZoneAnimation(int zoneId);
        AbstractIntervalAction GetHideAllZonesAnimation();
        AbstractIntervalAction GetZoneUnlockAnimation(int zoneId);
        
        Task TryToShowMegaJackpotWinAsync();

        void SetRandomBaseReels();
    }
}
