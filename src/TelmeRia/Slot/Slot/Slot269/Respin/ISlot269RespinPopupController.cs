/*
 * Respin popups: cancellable awaitable start, finish and jackpot popups, plus the jackpot popup as
 * an interval action for composing into sequences.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot269.Respin
{
    public interface ISlot269RespinPopupController
    {
        Task ShowStartPopupAsync(CancellationToken token);
        Task ShowFinishPopupAsync(CancellationToken token);
        
        Task ShowJackpotPopupAsync(int jackpotId, CancellationToken token);
        AbstractIntervalAction GetJackpotPopupAction(int jackpotId);
    }
}
