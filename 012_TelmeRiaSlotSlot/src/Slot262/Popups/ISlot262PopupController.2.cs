using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot242.Popups;

namespace TelmeRia.Slot.Slot.Slot262.Popups
{
    /// <summary>
    /// Adds a jackpot popup that takes a win amount, a state string and a multiplier.
    /// </summary>
    internal interface ISlot262PopupController : ISlot242PopupController
    {
        /// <summary>
        /// The token lets the popup wait be cancelled.
        /// </summary>
        Task ShowJackpotPopupAsync(long winAmount, string jpState, int multiplier, CancellationToken token);
    }
}
