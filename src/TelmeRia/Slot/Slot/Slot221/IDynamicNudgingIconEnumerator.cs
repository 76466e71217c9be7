/*
 * Icon enumerator that maps nudged win indexes by reel, enumeration id and icon id, and clears
 * them.
 */
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot221 {
    public interface IDynamicNudgingIconEnumerator : IIconEnumerator {
        void MapNudgedWinIndex(int reel, uint enumerationId, int iconId);
        void ClearNudgedWinIndexes();
    }
}
