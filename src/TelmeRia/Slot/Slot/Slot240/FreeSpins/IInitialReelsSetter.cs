/*
 * Fills a reel engine from a per-position icon function, or randomly between a minimum and a
 * maximum icon id.
 */
using TelmeRia.Core;

namespace TelmeRia.Slot.Slot.Slot240.FreeSpins {
    public interface IInitialReelsSetter {
        void Set(ReelEngine engine, ReelSetterFunction generateIcon);
        void SetRandom(ReelEngine engine, int minIconId, int maxIconId);
    }
}
