using System;
using Slots.Common;
using Slots.Common.API.Model.UserInfo;

namespace BrivaRix.Tests
{
    /// <summary>
    /// The user's game session as the tests set it: coins and level as given, coins added as won, no server
    /// balance and no level events.
    /// </summary>
    public class TestGameSession : IGameSession
    {
        public long CurrentCoins { get; set; }
        public ServerBalance ServerBalance => null;
        public int CurrentLevel { get; set; }
        public event Action<int> LevelChanged { add { } remove { } }
        public event Action<long> CoinsChanged { add { } remove { } }
        public string CheatValue { get; set; }
        public void AddToCoins(long coins) => CurrentCoins += coins;
        public void AddToCoinsFromSlot(long coins) => CurrentCoins += coins;
        public void UpdateData(UserLevel userLevel, UserStatus userStatus) { }
    }
}
