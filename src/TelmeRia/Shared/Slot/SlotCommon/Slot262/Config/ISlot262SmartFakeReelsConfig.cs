/*
 * Read-only replace rules mapping an icon id to a list of icon ids.
 */
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot262.Config
{
    public interface ISlot262SmartFakeReelsConfig
    {
        IReadOnlyDictionary<int, IList<int>> IconReplaceRules { get; }
    }
}
