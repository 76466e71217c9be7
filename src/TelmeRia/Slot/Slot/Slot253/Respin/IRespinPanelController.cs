/*
 * Respin panel visibility plus a counter update with an int value.
 */
namespace TelmeRia.Slot.Slot.Slot253.Respin
{
    public interface IRespinPanelController
    {
        void Show();
        void UpdateCounter(int value);
        void Hide();
    }
}
