/*
 * Switches between main and respin presentation. It toggles buttons, quests and the free spins
 * panel, swaps backgrounds, and shows or hides respins through awaitable transitions.
 */
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot200 {
    public interface IRespinAnimation {
        void DisableMonopolyButton();
        void EnableMonopolyButton();
        void DisableQuests();
        void EnableQuests();
        void HideFreeSpinsPanel();
        void ShowFreeSpinsPanel();
        void SetFreeSpinBg();
        void SetRegularSpinBg();
        Task ShowRespinsWinPopupAsync(double winAmount);
        Task ShowRespinsAsync();
        Task HideRespinsAsync();
        /// <summary>
        /// The awaitable counterpart of SetCount, which also receives whether the count is
        /// increasing.
        /// </summary>
        Task UpdateCountAsync(int respinsCount, bool increasing);
        void SetCount(int respinsCount);
        void ShowRespinsSlot();
        void ShowMainSlot();
    }
}
