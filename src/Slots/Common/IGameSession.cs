using System;
using Slots.Common.API.Model.UserInfo;

namespace Slots.Common
{
    /// <summary>
    /// The player's coins and level while playing.
    /// </summary>
    public interface IGameSession
    {
        /// <summary>
        /// The coins shown to the player.
        /// </summary>
        long CurrentCoins { get; }

        /// <summary>
        /// The balance as the server last told it.
        /// </summary>
        ServerBalance ServerBalance { get; }

        int CurrentLevel { get; }

        event Action<int> LevelChanged;

        /// <summary>
        /// Raised with the shown coins whenever they change.
        /// </summary>
        event Action<long> CoinsChanged;

        /// <summary>
        /// The cheat a developer picked for the next spin (as the custom cheat's reel layout).
        /// </summary>
        string CheatValue { get; set; }

        void AddToCoins(long coins);

        /// <summary>
        /// Adds a slot's bet (negative) or win to the shown coins.
        /// </summary>
        void AddToCoinsFromSlot(long coins);

        /// <summary>
        /// Takes the level and the balance from a server answer.
        /// </summary>
        void UpdateData(UserLevel userLevel, UserStatus userStatus);
    }
}
