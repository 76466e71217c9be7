/*
 * Plays the respin start and end sounds directly; the jackpot win and final respin sounds come as
 * interval actions.
 */
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot137.Respins
{
    public interface ISlot137RespinSoundsProvider
    {
        void PlayRespinStartSound();
        void PlayRespinEndSound();
        AbstractIntervalAction GetPlayJackpotWinSoundAction();
        AbstractIntervalAction GetPlayRespinFinalSoundAction();
    }
}
