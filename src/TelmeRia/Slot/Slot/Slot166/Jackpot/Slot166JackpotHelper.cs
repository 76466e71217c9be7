/*
 * Tracks which jackpots the current bet qualifies for, and maps a won prize amount back to a
 * jackpot index. Eligibility thresholds and prizes are stored by position, and a jackpot index is
 * turned into a position by subtracting StartIndex. SetBets keeps only its first non-empty input,
 * while SetCurrentBet and SetPrizes overwrite on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot166.Jackpot
{
    public class Slot166JackpotHelper
    {
        public bool DontDisplayEligibility
        {
            get
            {
                // True before thresholds are set, or when any threshold is at or below the bet;
                // thresholds 100 and 500 with a bet of 200 give true.
                return !IsBetsInitialized || _eligibilityBets.Any((long x) => x <= _currentBet);
            }
        }

        public bool IsBetsInitialized
        {
            get
            {
                return _eligibilityBets.Count != 0;
            }
        }

        public bool IsPrizesInitialized
        {
            get
            {
                return _currentPrizes.Count != 0;
            }
        }

        public int JackpotsCount { get; }

        public int StartIndex { get; }

        public Slot166JackpotHelper(int jackpotsCount, int startIndex)
        {
            this.JackpotsCount = jackpotsCount;
            this.StartIndex = startIndex;
        }

        public void SetCurrentBet(long bet)
        {
            this._currentBet = bet;
        }

        public void SetBets(IList<double> eligibilityBets)
        {
            // Once thresholds are stored, later calls are ignored; each double is cast to long,
            // dropping any fraction.
            if (this._eligibilityBets.Count == 0)
            {
                this._eligibilityBets = eligibilityBets.Select((double i) => (long)i).ToArray<long>();
            }
        }

        public bool IsActive(int index)
        {
            // With StartIndex 2, index 3 checks threshold 1, and index 1 falls below the range, so
            // it counts as active.
            int betIndex = index - this.StartIndex;
            if (betIndex < 0)
            {
                return true;
            }
            // An index past the threshold list is inactive, and so is one whose threshold is above
            // the bet.
            return betIndex < this._eligibilityBets.Count && !(this._eligibilityBets[betIndex] > this._currentBet);
        }

        public void SetPrizes(IList<long> prizes)
        {
            this._currentPrizes = prizes;
        }

        public long GetCurrentPrize(int i)
        {
            if (i >= this._currentPrizes.Count)
            {
                return 0L;
            }
            return this._currentPrizes[i];
        }

        public int GetActiveJackpotIndex(long prize)
        {
            // Picks the stored prize nearest the amount, and on a tie keeps the earlier one. An
            // empty list returns StartIndex, and prizes 1000 and 5000 with an amount of 4000 give
            // 1 plus StartIndex.
            int closestIndex = 0;
            long smallestDifference = long.MaxValue;
            for (int i = 0; i < this._currentPrizes.Count; i++)
            {
                long difference = Math.Abs(this._currentPrizes[i] - prize);
                if (difference < smallestDifference)
                {
                    smallestDifference = difference;
                    closestIndex = i;
                }
            }
            return closestIndex + this.StartIndex;
        }

        private long _currentBet;

        protected IList<long> _eligibilityBets = new List<long>();

        private IList<long> _currentPrizes = new List<long>();
    }
}
