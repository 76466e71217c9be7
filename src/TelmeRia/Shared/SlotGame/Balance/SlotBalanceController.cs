/*
 * Adds an amount to the game session's coins, then raises Updated with that same amount.
 */
using System;
using Slots.Common;

namespace TelmeRia.Shared.SlotGame.Balance
{
    public class SlotBalanceController : ISlotBalance
    {
        private readonly IGameSession _gameSession;

        public event Action<long> Updated;

        public SlotBalanceController(IGameSession gameSession)
        {
            _gameSession = gameSession;
        }
        
        public void UpdateBalance(long value)
        {
            _gameSession.AddToCoinsFromSlot(value);
            // Handlers get the added amount, not the new balance.
            Updated?.Invoke(value);
        }
    }
}
