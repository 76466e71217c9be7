/*
 * Jackpot config: a jackpot count, plus lists of icon jackpot ids and progressive jackpot ids.
 */
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot264
{
    public interface IJackpotIconsConfig
    {
        int JackpotCount { get; }
        IList<int> IconJackpotIds { get; }
        IList<int> ProgressiveJackpotIds { get; }
    }
}
