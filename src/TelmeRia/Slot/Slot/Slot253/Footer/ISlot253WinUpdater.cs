/*
 * Contract to update the footer win and to reset it.
 */
namespace TelmeRia.Slot.Slot.Slot253.Footer
{
    public interface ISlot253WinUpdater
    {
        void UpdateWin();
        void ResetWin();
    }
}
