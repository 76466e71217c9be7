/*
 * Writes a given icon grid straight onto the force-stopped entities of one reel engine, so that
 * engine shows those icons.
 */
using TelmeRia.Core;
using TelmeRia.Shared.Slot.MultiEngine;
using Monosyne.Entities;
using ReelsEngine.Components;

namespace TelmeRia.Slot.Slot.Slot273.Icons
{
    public class Slot273IconsSwitcher
    {
        private readonly IMultiReelEngine _multiReelEngine;

        public Slot273IconsSwitcher(IMultiReelEngine multiReelEngine)
        {
            _multiReelEngine = multiReelEngine;
        }

        /// <summary>
        /// iconsSet is indexed [reel][line] and must hold at least ReelCount lists of at least
        /// LineCount ids each, or the list indexer throws; extra entries are ignored. For 5 reels
        /// and 3 lines, 15 entities receive icons, iconsSet[0][0] through iconsSet[4][2].
        /// </summary>
        public void SetCurrentIconsForEngine(int reelEngineIndex, System.Collections.Generic.List<System.Collections.Generic.List<int>> iconsSet)
        {
            ReelEngine reelEngine = _multiReelEngine.ReelEngines[reelEngineIndex];
            // The drawable-index component slot is resolved once and reused for every entity.
            Index iconsIndex = reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            for (int reelIndex = 0; reelIndex < reelEngine.ReelConfig.ReelCount; reelIndex++)
            {
                for (int lineIndex = 0; lineIndex < reelEngine.ReelConfig.LineCount; lineIndex++)
                {
                    int icon = iconsSet[reelIndex][lineIndex];
                    reelEngine.GetForceStopedEntity(reelIndex, lineIndex).Set(iconsIndex, icon);
                }
            }
        }
    }
}
