/*
 * Models one jackpot with its multiplier, prize pool, total bet and WinAmount. Recalculate takes
 * either all three inputs or only a new total bet. WinAmountChanged passes a long amount, Won
 * passes the item itself, and TriggerWin is also available.
 */
using System;

namespace TelmeRia.Shared.Slot.Components.Jackpot
{
    public interface IJackpotItem
    {
        event Action<long> WinAmountChanged;

        event Action<IJackpotItem> Won;

        int Id { get; }

        NamedJackpot Name { get; }

        double Multiplier { get; }

        long PrizePool { get; }

        double TotalBet { get; }

        long WinAmount { get; }

        void Recalculate(double multiplier, long prizePool, double totalBet);

        void Recalculate(double totalBet);

        void TriggerWin();
    }
}
