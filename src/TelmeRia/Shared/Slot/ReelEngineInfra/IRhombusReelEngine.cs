/*
 * Extends IReelEngine with entity caching and disposal, and adds per-column reel heights and an
 * offset calculator for a rhombus layout.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using ReelsEngine;

namespace TelmeRia.Shared.Slot.ReelEngineInfra
{
    public interface IRhombusReelEngine : IReelEngine, IEntityCacheProvider, IDisposable
    {
        IReadOnlyList<int> ReelsColumnsHeight { get; }
        
        IRhombusReelEngineOffsetCalculator OffsetCalculator { get;}
    }
}
