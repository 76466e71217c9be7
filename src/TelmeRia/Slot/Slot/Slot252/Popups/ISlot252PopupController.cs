/*
 * Adds to the Slot242 popup contract an awaitable jackpot popup chosen by popup type.
 */
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot242.Popups;

namespace TelmeRia.Slot.Slot.Slot252.Popups
{
    internal interface ISlot252PopupController : ISlot242PopupController
    {
        Task ShowJackpotPopupAsync<T>(long winAmount, string state) where T : Slot252JackpotWinPopup;
    }
}
