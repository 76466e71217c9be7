/*
 * Read-only reel layout: slot and symbol geometry, offset, frame rate, reel and line counts, and
 * per-reel start and stop easing functions of three floats.
 */
using System;
using Monosyne;

namespace ReelsEngine
{
    public interface IReelsConfig
    {
        Vector2D SlotPosition { get; }
        Vector2D SlotSize { get; }
        Vector2D SymbolSize { get; }
        Vector2D Offset { get; }
        float FPS { get; }

        int ReelCount { get; }
        int LineCount { get; }

        Func<float, float, float, float> GetStartEasing(int reelIndex);
        Func<float, float, float, float> GetStopEasing(int reelIndex);
    }
}
