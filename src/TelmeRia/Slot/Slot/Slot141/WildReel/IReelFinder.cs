/*
 * Finds the reels that match a set of icon ids.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot141.WildReel
{
    public interface IReelFinder
    {
        IList<Reel> FindReels(IEnumerable<int> icons);
    }
}
