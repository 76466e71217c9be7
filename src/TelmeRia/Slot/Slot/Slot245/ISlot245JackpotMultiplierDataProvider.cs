/*
 * Exposes jackpot prize multipliers as a read-only list.
 */
using System.Collections.Generic;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot245 {
    public interface ISlot245JackpotMultiplierDataProvider {
        IReadOnlyList<MultiplierItem> JackpotPrizeMultipliers { get; }
    }
}
