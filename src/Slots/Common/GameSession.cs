using System;
using Slots.Common.API.Model.UserInfo;

namespace Slots.Common
{
    /// <summary>
    /// The player's coins and level while playing. The server's answers give the level and the balance: the shown
    /// coins take each balance the server gives (a spin's answer when its reels stop, a verified purchase, the lobby's
    /// user status), and in between move with what the slots take and pay (a spin's bet as it starts).
    /// </summary>
    public class GameSession : IGameSession
    {
        private readonly ServerBalance _serverBalance = new ServerBalance();

        public long CurrentCoins { get; private set; }

        public ServerBalance ServerBalance => _serverBalance;

        public int CurrentLevel { get; private set; }

        public event Action<int> LevelChanged;

        public event Action<long> CoinsChanged;

        public string CheatValue { get; set; }

        public void AddToCoins(long coins)
        {
            SetCoins(CurrentCoins + coins);
        }

        public void AddToCoinsFromSlot(long coins)
        {
            SetCoins(CurrentCoins + coins);
        }

        public void UpdateData(UserLevel userLevel, UserStatus userStatus)
        {
            if (userStatus != null)
            {
                _serverBalance.Update(userStatus.balanceInCoins);
                SetCoins(userStatus.balanceInCoins);
            }

            if (userLevel != null && userLevel.level != CurrentLevel)
            {
                CurrentLevel = userLevel.level;
                LevelChanged?.Invoke(CurrentLevel);
            }
        }

        private void SetCoins(long coins)
        {
            if (coins == CurrentCoins)
                return;
            CurrentCoins = coins;
            CoinsChanged?.Invoke(coins);
        }
    }
}
