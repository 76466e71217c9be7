/*
 * Holds a settable free-spins total win, with calls to start and end its digit animation and to
 * reset it.
 */
namespace TelmeRia.Shared.Slot.Footer
{
    public interface IFooterFreeSpinsTotalWinController
    {
        long CurrentTotalWin { get; set; }

        void StartDigitAnimation(long winAmount);
        void EndAnimation();
        void ResetCurrentTotalWin();
    }
}
