/*
 * Config exposing the list of progressive jackpot ids.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot263.Jackpot
{
    internal interface ISlot263JackpotConfig
    {
        IList<int> JackpotProgressiveIds { get; }
    }
}
