/*
 * Switches the background among regular, free spin and respin variants.
 */
namespace TelmeRia.Slot.Slot.Slot253.SlotSwitcher
{
    public interface IBackgroundSwitcher
    {
        void ShowRegularBackground();
        void ShowFreeSpinBackground();
        void ShowRespinBackground();
    }
}
