/*
 * Groups several ReelEngine instances and raises their events, each tagged with an EngineInfo.
 * Reel-level events also pass an int, while the slot-level stop and acceleration events carry only
 * the EngineInfo.
 */
using System;
using System.Collections.ObjectModel;
using TelmeRia.Core;
using TelmeRia.Slot.MultiEngine;

namespace TelmeRia.Shared.Slot.MultiEngine
{
    public interface IMultiReelEngine
    {
        event Action<EngineInfo, int> ReelStopped;
        event Action<EngineInfo, int> ReelAccelerated;
        event Action<EngineInfo, int> ReelDirectionChanged;
        event Action<EngineInfo> SlotsStopped;
        event Action<EngineInfo> SlotsAccelerated;

        int EnginesCount { get; }

        ReadOnlyCollection<ReelEngine> ReelEngines { get; }
    }
}
