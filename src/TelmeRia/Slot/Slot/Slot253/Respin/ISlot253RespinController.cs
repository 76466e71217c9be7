/*
 * Supplies respin start, jackpot win and finish visuals as interval actions, and an awaitable
 * jackpot popup for a jackpot id.
 */
using System.Threading.Tasks;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot253.Respin
{
    public interface ISlot253RespinController
    {
        AbstractIntervalAction GetStartAnimations();
        AbstractIntervalAction GetWinAnimations(int jackpotId);
        AbstractIntervalAction GetFinishAnimations();

        Task ShowJackpotPopupAsync(int jackpotId);
    }
}
