/*
 * Finds the grid positions of the given icon ids in the latest spin result and returns them in
 * random order.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Slot.Slot134.SubstituteWild;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using Monosyne.Ext.Utils;

namespace TelmeRia.Slot.Slot.Slot156
{
    internal class Slot156IconsFinder : IIconsFinder
    {
        private MachineEnvironment _machineEnvironment;

        public void Initialize(MachineEnvironment machineEnvironment)
        {
            _machineEnvironment = machineEnvironment;
        }

        public IList<IconIndex> FindIcons(params int[] icons)
        {
            // The view reels are read from the current response wrapper each call, so results
            // follow the latest spin.
            var spinResultViewReels = _machineEnvironment.ResponseWrapper.SpinResult.viewReels;
            var gridResult = new List<IconIndex>();

            for (var reelIndex = 0; reelIndex < spinResultViewReels.Count; reelIndex++)
            {
                for (int lineIndex = 0; lineIndex < spinResultViewReels[reelIndex].Count; lineIndex++)
                {
                    var icon = spinResultViewReels[reelIndex][lineIndex];
                    // If no ids are passed, nothing matches and an empty list is returned.
                    if (icons.Any(x => x == icon))
                    {
                        // The IconIndex constructor takes the line first and then the reel, the
                        // reverse of the loop order.
                        gridResult.Add(new IconIndex(lineIndex, reelIndex, icon, true));
                    }
                }
            }

            // The random sort key shuffles the matches, so callers should not rely on reel or line
            // order.
            return gridResult.OrderBy(x => RandomUtils.Next()).ToList();
        }
    }
}
