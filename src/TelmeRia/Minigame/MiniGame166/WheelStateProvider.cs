/*
 * Classifies wheel sector prizes into jackpot, coin and spin states used as animation state names.
 * The prizes are truncated to long; 1 and 2 are jackpot markers, other positive values are coin
 * wins, and negative values are pick or spin wins. Coin prizes are sorted once so that each coin
 * sector can be ranked as minimum, middle or maximum.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Ext.Utils;
using Slots.Common.Utils;

namespace TelmeRia.Minigame.MiniGame166
{
    public class WheelStateProvider
    {
        private const int OneJackpotValue = 1;
        private const int TwoJackpotValue = 2;
        protected const int MinCoinsIndex = 0;
        protected const int MiddleCoinsIndex = 1;
        protected const int MaxCoinsIndex = 2;

        protected readonly IList<long> _prizes;
        protected readonly IList<long> _coinsPrizes;

        public WheelStateProvider(IEnumerable<double> prizes)
        {
            _prizes = prizes.Select(i => (long)i).ToArray();
            // Sorted in ascending order, so First and Last in GetCoinsIndex are the smallest and
            // largest coin prizes.
            _coinsPrizes = _prizes.Where(IsCoinsWin).OrderBy(item => item).ToArray();
        }

        public virtual bool IsJackpotWin(long prize)
        {
            return prize == OneJackpotValue || prize == TwoJackpotValue;
        }

        /// <summary>
        /// Picks a random sector whose prize is a jackpot equal to increment; for example increment
        /// 2 matches only sectors holding 2, and any value other than 1 or 2 matches nothing.
        /// </summary>
        public int GetSectorIndex(int increment)
        {
            var filteredPrize = _prizes.Select((item, index) => new
            {
                Index = index,
                Prize = item
            }).Where(item => IsJackpotWin(item.Prize) && item.Prize == increment);

            return filteredPrize.Select(item => item.Index).ToArray().RandomElement();
        }

        public bool IsCoinsWin(int index)
        {
            var prize = _prizes[index];
            return IsCoinsWin(prize);
        }

        public virtual bool IsCoinsWin(long prize)
        {
            return prize > 0 && !IsJackpotWin(prize);
        }

        public bool IsPicksWin(long prize)
        {
            return prize < 0;
        }

        public virtual string GetState(int index)
        {
            var prize = _prizes[index];
            if (IsJackpotWin(prize))
            {
                return $"jackpot_{prize}";
            }

            if (IsCoinsWin(prize))
            {
                var coinsIndex = GetCoinsIndex(prize);
                return $"coins_{coinsIndex}";
            }

            // Reached for zero and negative prizes; for example -5 gives "spins_5" and 0 gives
            // "spins_0".
            var result = System.Math.Abs(prize);
            return $"spins_{result}";
        }

        public string GetFormatedValue(int sectorIndex)
        {
            return System.Math.Abs(_prizes[sectorIndex]).ToShortenedString(3, 3, "#.###");
        }

        /// <summary>
        /// Compares against the smallest coin prize first, so with a single distinct coin value
        /// every coin sector gets index 0; values that are neither smallest nor largest share index
        /// 1.
        /// </summary>
        public virtual int GetCoinsIndex(long prize)
        {
            if (_coinsPrizes.First() == prize)
            {
                return MinCoinsIndex;
            }

            return _coinsPrizes.Last() == prize ? MaxCoinsIndex : MiddleCoinsIndex;
        }
    }
}
