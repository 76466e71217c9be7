/*
 * Free spins config that adds scatter game fake reel items, keyed by id, on top of the walking
 * wild settings.
 */
using TelmeRia.Slot.Slot.Slot268.FakeReels;
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot268
{
    public interface ISlot268FreeSpinConfig : ISlot268WalkingWildConfig
    {
        Dictionary<int, Slot268ScatterGameFakeReelItem> ScatterGameFakeReelItemById { get; }
    }
}
