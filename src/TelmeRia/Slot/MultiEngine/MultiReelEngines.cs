using System.Collections.Generic;
using System.Collections.ObjectModel;
using TelmeRia.Core;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// The reel engines of a multi-engine slot, in engine index order.
    /// </summary>
    public class MultiReelEngines
    {
        public ReadOnlyCollection<ReelEngine> ReelEngines { get; }

        public int EnginesCount => ReelEngines.Count;

        public MultiReelEngines(IList<ReelEngine> reelEngines)
        {
            ReelEngines = new ReadOnlyCollection<ReelEngine>(reelEngines);
        }
    }
}
