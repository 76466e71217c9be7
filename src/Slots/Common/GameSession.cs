using System;
using Slots.Common.API.Model.UserInfo;

namespace Slots.Common
{
    /// <summary>
    /// The player's coins and level while playing. The server's answers give the level and the balance; the shown
    /// coins start at the first balance the server gives and then move with the slots' bets and wins, which are
    /// shown as the reels play out (the server's balance already holds them).
    /// </summary>
    public class GameSession : IGameSession
    {
        private readonly ServerBalance _serverBalance = new ServerBalance();
        private bool _hasBalance;

        public long CurrentCoins { get; private set; }

        public ServerBalance ServerBalance => _serverBalance;

        public int CurrentLevel { get; private set; }

        public event Action<int> LevelChanged;

        public string CheatValue { get; set; }

        public void AddToCoins(long coins)
        {
            CurrentCoins += coins;
        }

        public void AddToCoinsFromSlot(long coins)
        {
            CurrentCoins += coins;
        }

        public void UpdateData(UserLevel userLevel, UserStatus userStatus)
        {
            if (userStatus != null)
            {
                _serverBalance.Update(userStatus.balanceInCoins);
                if (!_hasBalance)
                    CurrentCoins = userStatus.balanceInCoins;
                _hasBalance = true;
            }

            if (userLevel != null && userLevel.level != CurrentLevel)
            {
                CurrentLevel = userLevel.level;
                LevelChanged?.Invoke(CurrentLevel);
            }
        }
    }
}
