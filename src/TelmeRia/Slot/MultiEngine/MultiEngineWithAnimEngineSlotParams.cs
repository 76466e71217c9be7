using Monosyne;
using Monosyne.Components;
using ReelsEngine;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// Multi-engine params where one engine, AnimEngineIndex, covers the whole field and plays the win
    /// animations over the engines that spin (one-row respin engines and the like); a negative index
    /// names no such engine.
    /// </summary>
    public abstract class MultiEngineWithAnimEngineSlotParams : MultiEngineSlotParams
    {
        public int AnimEngineIndex { get; }

        /// <summary>
        /// Gap between neighbouring cells in the scene. An engine of one reel or one row measures its cell
        /// by the end marker's own size, which leaves the gap out; it is added to the step on that side.
        /// </summary>
        protected virtual float DistanceBetweenIcons => 0f;

        protected MultiEngineWithAnimEngineSlotParams(int animEngineIndex, int reelCount, int lineCount)
            : base(reelCount, lineCount)
        {
            AnimEngineIndex = animEngineIndex;
        }

        protected override DefaultReelsConfig CreateReelsConfig(int engineIndex, GameComponent iconHolder, Vector2D symbolSize, IGraphicsSlotParams currentParams)
        {
            var step = new Vector2D(
                currentParams.ReelCount == 1 ? symbolSize.X + DistanceBetweenIcons : symbolSize.X,
                currentParams.LineCount == 1 ? symbolSize.Y + DistanceBetweenIcons : symbolSize.Y);
            return base.CreateReelsConfig(engineIndex, iconHolder, step, currentParams);
        }
    }
}
