/*
 * Classifies wheel prizes into scene state names for the popup. A negative prize means the
 * platinum jackpot, exactly 1 means free spins, and any other positive value means coins. Coin
 * prizes are split into three tiers by their position in _coinsPrizes.
 */
namespace TelmeRia.Slot.Slot.Slot177.Scatter
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Minigame.MiniGame166;

    internal class Slot177WheelStateProvider : WheelStateProvider
    {
        private const int FreeSpinsValue = 1;

        public Slot177WheelStateProvider(IEnumerable<double> prizes)
            : base(prizes)
        {}

        public override bool IsJackpotWin(long prize)
        {
            return prize < 0;
        }

        public bool IsFreeSpinsWin(long prize)
        {
            return prize == FreeSpinsValue;
        }

        public override bool IsCoinsWin(long prize)
        {
            // A prize of 1 is excluded because it means free spins. A zero prize fits none of the
            // three categories, but GetState still returns a "coins_N" state for it.
            return prize > 0 && !IsFreeSpinsWin(prize);
        }

        public int GetCoinsIndex(int index)
        {
            return GetCoinsIndex(_prizes[index]);
        }

        public override string GetState(int index)
        {
            var prize = _prizes[index];

            if (IsJackpotWin(prize))
                return "platinum";

            if (IsFreeSpinsWin(prize))
                return "freespins";

            var coinsStateIndex = GetCoinsIndex(prize);
            return $"coins_{coinsStateIndex}";
        }

        public override int GetCoinsIndex(long prize)
        {
            // The list is split into thirds by count: with 7 coin prizes the third is 2, so the
            // first 2 get tier 0, positions 4 onward get tier 2, and the rest get tier 1.
            var coinsPrizeIndex = _coinsPrizes.Count / 3;
            if (_coinsPrizes.Take(coinsPrizeIndex).Contains(prize))
                return 0;

            if (_coinsPrizes.Skip(coinsPrizeIndex * 2).Contains(prize))
                return 2;

            return 1;
        }
    }
}
