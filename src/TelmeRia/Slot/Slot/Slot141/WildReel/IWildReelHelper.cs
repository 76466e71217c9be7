/*
 * Supplies the scene and holder paths, an icon index and engine indexes for wild reels.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot141.WildReel
{
    public interface IWildReelHelper
    {
        string ScenePath { get; }
        string HolderPath { get; }

        int IconIndex { get; }
        IList<int> EngineIndexes { get; }
    }
}
