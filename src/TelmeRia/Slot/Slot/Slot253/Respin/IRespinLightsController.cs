/*
 * Parameterless show and hide of the respin lights.
 */
namespace TelmeRia.Slot.Slot.Slot253.Respin
{
    public interface IRespinLightsController
    {
        void ShowLights();
        void HideLights();
    }
}
