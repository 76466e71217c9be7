using System;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot141.Engine
{
    /// <summary>
    /// Maps between the global reel index in the response and a pair of engine index and reel
    /// index. GetResponseReelIndex goes the other way from GetEngineIndex and GetReelIndex, so the
    /// mappings must agree.
    /// </summary>
    public interface IEngineHelper
    {
        /// <summary>
        /// Returns engine index by reel in response
        /// </summary>
        /// <param name="reel">Reel index from response</param>
        /// <returns>Engine index</returns>
        int GetEngineIndex(int reel);

        /// <summary>
        /// Returns reel index by reel in response
        /// </summary>
        /// <param name="reel">Reel index from response</param>
        /// <returns>Index</returns>
        int GetReelIndex(int reel);

        /// <summary>
        /// Returns global reel index
        /// </summary>
        /// <param name="engineIndex">Engine index</param>
        /// <param name="reelIndex">Reel index</param>
        /// <returns>Global index</returns>
        int GetResponseReelIndex(int engineIndex, int reelIndex);
    }
}
