/*
 * Animates a count between two longs through a value callback. It can start with the Done event or
 * as an awaitable task, and it offers Skip.
 */
using System;
using System.Threading.Tasks;

namespace TelmeRia.Shared.Slot.Components.Jackpot
{
    public interface IJackpotCountingAnimation
    {
        event Action Done;

        void Start(long from, long to, Action<long> onValueChange);

        Task StartAsync(long from, long to, Action<long> onValueChange);

        void Skip();
    }
}
