/*
 * Replaces every free-spins jackpot icon in the fourth sub view reel set with the gold icon,
 * editing the lists in place.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot286.JackpotProgression;

namespace TelmeRia.Slot.Slot.Slot286.Animations
{
    public class Slot286ResponseHolderModifier
    {
        private readonly IList<int> _freeSpinsJackpotsList;
        private readonly int _goldIcon;

        public Slot286ResponseHolderModifier(
            Slot286JackpotProgressionConfig progressionConfig)
        {
            _goldIcon = progressionConfig.GoldIcon;
            // Collects the jackpot icon ids from every entry of FreeSpinsJackpots into one flat
            // list, which is checked with Contains for each cell.
            _freeSpinsJackpotsList = progressionConfig
                                     .FreeSpinsJackpots
                                     .SelectMany(i => i.Value)
                                     .ToList();
        }

        public void Modify(MultiEngineResponseHolder responseHolder)
        {
            // Index 3 requires the holder to have at least four sub view reel sets. Writes go into
            // the holder's own nested lists, so later readers of the holder see the gold icons.
            var reelList = responseHolder.SubViewReels[3];
            for (var i = 0; i < reelList.Count; i++)
            {
                var iconList = reelList[i];
                for (var j = 0; j < iconList.Count; j++)
                {
                    if (_freeSpinsJackpotsList.Contains(reelList[i][j]))
                    {
                        reelList[i][j] = _goldIcon;
                    }
                }
            }
        }
    }
}
