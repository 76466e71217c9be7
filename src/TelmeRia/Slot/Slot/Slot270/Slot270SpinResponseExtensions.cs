using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot270
{
    /// <summary>
    /// Slot270's reading of a spin response: super free spins appear when the spin carries the
    /// server's super free spins feature (the book popup then steps back to the completed page).
    /// </summary>
    public static class Slot270SpinResponseExtensions
    {
        public const string SuperFreeSpinsAppearTriggerType = "SUPER_FREE_SPINS_APPEAR";

        public static bool IsSuperFreeSpinsAppear(this SpinResponse response)
        {
            return response.IsFeatureExists(SuperFreeSpinsAppearTriggerType);
        }
    }
}
