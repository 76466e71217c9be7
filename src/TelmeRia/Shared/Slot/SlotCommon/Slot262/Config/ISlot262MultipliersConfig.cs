/*
 * Multiplier icon config: an engine index, icon id lists for regular active, regular inactive and
 * free spins multipliers, plus a combined list. It also holds a substitute icon with its removal
 * delay, state names per multiplier value, and an animation delay divider.
 */
using System;
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot262.Config
{
    public interface ISlot262MultipliersConfig
    {
        int EngineIndex { get; }
        IList<int> RegularActiveMultiplierIcons { get; }
        IList<int> RegularInactiveMultiplierIcons { get; }
        IList<int> FreeSpinsMultiplierIcons { get; }
        int MultiplierSubstituteIcon { get; }
        IList<int> AllMultiplierIcons { get; }
        IList<Tuple<int, string>> StateByMultiplier { get; }
        int SubstituteRemoveDelay { get; }
        float MultiplierAnimationDelayDivider { get; }
    }
}
