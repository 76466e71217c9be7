using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions.Interval;
using TelmeRia.Core;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// The actions over every engine of a multi-engine slot that do not pass through the pan-zoom.
    /// </summary>
    public static partial class MultiEngineUtils
    {
        /// <summary>
        /// One action per engine (indices 0 to engine count minus 1), all run together.
        /// </summary>
        public static AbstractIntervalAction CreateAllEnginesParallelAction(this IReadOnlyList<ReelEngine> reelEngines,
            Func<int, AbstractIntervalAction> createAction)
        {
            return new ParallelInterval(Enumerable.Range(0, reelEngines.Count).Select(createAction));
        }

        /// <summary>
        /// One action per engine, each begun when the one of the engine before has ended.
        /// </summary>
        public static AbstractIntervalAction CreateAllEnginesSeriesAction(this IReadOnlyList<ReelEngine> reelEngines,
            Func<int, AbstractIntervalAction> createAction)
        {
            return new SequenceInterval(Enumerable.Range(0, reelEngines.Count).Select(createAction));
        }

        /// <summary>
        /// Engines laid out in strips (strip[k] holds the engine indexes of strip k): the engines of a strip
        /// act together, and strip k begins k times delay milliseconds after the first.
        /// </summary>
        public static AbstractIntervalAction CreateSlotEngineStripAction(List<List<int>> strip, int delay,
            Func<int, AbstractIntervalAction> createAction)
        {
            return new ParallelInterval(strip.Select((engineIndexes, k) => (AbstractIntervalAction)new SequenceInterval(
                new DelayAction(k * delay),
                new ParallelInterval(engineIndexes.Select(createAction)))));
        }

        /// <summary>
        /// Whether the engine is the last of the engines that rotate.
        /// </summary>
        public static bool IsLastRotationEngine(IReadOnlyList<ReelEngine> engines, int engineIndex)
        {
            return engineIndex == engines.Count - 1;
        }
    }
}
