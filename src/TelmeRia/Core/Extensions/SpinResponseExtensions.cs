using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Core.Extensions
{
    /// <summary>
    /// Reads the kind of scatter game a response names; whether the response is a scatter at all
    /// is IsScatter's business.
    /// </summary>
    public static class SpinResponseExtensions
    {
        public const string MiniGameScatterType = "MINI_GAME";
        public const string FreeSpinsScatterType = "FREE_SPINS";

        public static bool IsScatterTypeMinigame(this SpinResponse response)
        {
            return response.ScatterType == MiniGameScatterType;
        }

        public static bool IsScatterTypeFreeSpins(this SpinResponse response)
        {
            return response.ScatterType == FreeSpinsScatterType;
        }
    }
}
