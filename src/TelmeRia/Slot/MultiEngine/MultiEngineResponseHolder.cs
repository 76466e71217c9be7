using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// The last response cut into the engines of a multi-engine slot: entry i of each array is engine i's.
    /// </summary>
    public class MultiEngineResponseHolder : IMultiEngineResponseHolder
    {
        public List<List<int>>[] SubViewReels { get; }

        public List<Line>[] SubWinLines { get; }

        public bool[] IsActiveEngines { get; }

        public MultiEngineResponseHolder(int enginesCount)
        {
            SubViewReels = new List<List<int>>[enginesCount];
            SubWinLines = new List<Line>[enginesCount];
            IsActiveEngines = new bool[enginesCount];
        }

        public void Clear()
        {
            for (var i = 0; i < IsActiveEngines.Length; i++)
            {
                SubViewReels[i] = null;
                SubWinLines[i] = null;
                IsActiveEngines[i] = false;
            }
        }
    }
}
