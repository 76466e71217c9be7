/*
 * Exposes interval actions that disable and enable the animated reel engine, so they can be placed
 * inside action sequences.
 */
using ReelsEngine;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using TelmeRia.Slot.RespinsSlot;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot137
{
    public interface ISlot137AnimReelEngine
    {
        AbstractIntervalAction DisableAnimEngine { get; }
        AbstractIntervalAction EnableAnimEngine { get; }
    }
}
