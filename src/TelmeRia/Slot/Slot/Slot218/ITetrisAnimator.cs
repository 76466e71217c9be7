/*
 * Animates the egg tetris field. It covers growing and falling eggs, burning white, golden and
 * colored eggs per column, shifting the field down one line, and jackpot and free spins popups. It
 * also sets icons, the prize egg and burning indicators directly.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.SlotCommon.Slot218;
using TelmeRia.Slot.Slot.Slot218.EggTetris;

namespace TelmeRia.Slot.Slot.Slot218 {
    interface ITetrisAnimator {
        Task GrowEggsAsync(IReadOnlyList<TetrisFallingItemData> eggs);
        Task FallEggsAsync(IReadOnlyList<TetrisFallingItemData> eggs);
        Task BurnWhiteEggAsync(int column, int iconId);
        /// <summary>
        /// A golden burn also carries the paid amount and the balance after payment as longs, plus
        /// a jackpot flag.
        /// </summary>
        Task BurnGoldenEggAsync(int column, int iconId, long payAmount, long balanceAfterPayment, bool isJackpot);
        Task BurnColorEggAsync(int column, int iconId);
        Task ShiftFieldOneLineDownAsync();
        Task ShowJackpotPopupAsync(long winAmount, JackpotTypes jackpot, int multiplier, bool isGold);
        Task ShowJackpotFreeSpinsPopupAsync(int freeSpinsCount);
        void PutStaticIconsOnPositions(IReadOnlyList<IReadOnlyList<int>> initialIcons);
        void HardSetToEmptyIcon();
        void SetAllStoppedToEmpty();
        void SetPrizeEgg(double prize);
        void Clear();
        void TurnOnBurningIndicator(int multiplier);
        void TurnOffBurningIndicator(int multiplier);
    }
}
