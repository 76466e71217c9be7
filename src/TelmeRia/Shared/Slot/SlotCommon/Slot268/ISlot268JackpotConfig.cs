/*
 * Jackpot config: a maximum progress value and jackpot type names keyed by id.
 */
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot268
{
    public interface ISlot268JackpotConfig
    {
        int MaxProgress { get; }
        IDictionary<int, string> JackpotTypeById { get; }
    }
}
