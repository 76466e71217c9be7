/*
 * Supplies the initial reels shown before any spin, using the configured reels as the base. Every
 * bonus icon on them is swapped for a random entry of CUSTOM_ON_FS_ICONS. Reel preparation is done
 * by a ShiftIconsConfigReelsPreparer handed to the base.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Icons;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot79
{
    internal class RhinoIconEnumeratorComponent : GameConfigIconEnumeratorComponent
    {
        public RhinoIconEnumeratorComponent()
            : base(new ShiftIconsConfigReelsPreparer())
        {
        }

        /// <inheritdoc />
        protected override List<List<int>> GetInitialReels
        {
            get
            {
                // A new unseeded Random on each read, so every read can give different
                // replacements.
                var random = new System.Random();
                var initialReels = base.GetInitialReels;

                for (int reelIndex = 0; reelIndex < initialReels.Count; reelIndex++)
                {
                    for (int iconIndex = 0; iconIndex < initialReels[reelIndex].Count; iconIndex++)
                    {
                        if (RhinoConstants.BONUS_ICONS.Contains(initialReels[reelIndex][iconIndex]))
                        {
                            // Random.Next(4) returns 0 to 3, so each of the four custom icons is
                            // equally likely. Entries are replaced in the list the base property
                            // returned.
                            initialReels[reelIndex][iconIndex] = RhinoConstants.CUSTOM_ON_FS_ICONS[random.Next(RhinoConstants.CUSTOM_ON_FS_ICONS.Count)];
                        }
                    }
                }
                
                return initialReels;
            }
        }
    }
}
