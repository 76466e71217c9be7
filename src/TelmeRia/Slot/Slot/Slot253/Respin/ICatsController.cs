/*
 * Show and hide pair for the respin cats visual.
 */
namespace TelmeRia.Slot.Slot.Slot253.Respin
{
    public interface ICatsController
    {
        void Show();
        void Hide();
    }
}
