/*
 * Read-only view of slot state: free spin count, bet value, free spins, respins and bonus flags,
 * and the minimum bet.
 */
using Slots.Common.API.Model.Machine.Features;

namespace TelmeRia.Shared.SlotGame
{
    public interface  ISlotGameStateDataProvider
    {
        int CurrentFreeSpinCount { get; }
        double CurrentBetValue { get; }
        bool IsFreeSpins { get; }
        bool IsReSpins { get; }
        bool IsBonus { get; }

        BetInfo MinBetInfo { get; }
    }
}
