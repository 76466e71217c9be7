/*
 * Awaitably shows a popup from a path with a win amount.
 */
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot242.Popups {
    interface ISlot242PopupController {
        Task ShowPopupAsync(string path, long winAmount);
    }
}
