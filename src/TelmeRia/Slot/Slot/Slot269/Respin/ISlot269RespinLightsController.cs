/*
 * Shows lights for an id, and one call hides them.
 */
namespace TelmeRia.Slot.Slot.Slot269.Respin
{
    public interface ISlot269RespinLightsController
    {
        void ShowLights(int id);
        void HideLights();
    }
}
