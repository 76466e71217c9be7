/*
 * Turns the light on or off per reel, or disables the lights.
 */
namespace TelmeRia.Slot.Slot.Slot253.Jackpot
{
    public interface IGemController
    {
        void ShowLight(int reel);
        void HideLight(int reel);
        
        void DisableLights();
    }
}
