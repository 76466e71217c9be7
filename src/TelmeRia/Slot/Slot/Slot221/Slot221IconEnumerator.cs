/*
 * Lets chosen reel positions return a set icon instead of the normal sequence. MapNudgedWinIndex
 * records an icon id per reel and enumeration index, GetNext returns that icon when one is
 * recorded and otherwise defers to the base enumerator, and ClearNudgedWinIndexes drops every
 * override on all reels.
 */
using System.Collections.Generic;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot221
{
    public class Slot221IconEnumerator : DefaultIconEnumerator, IDynamicNudgingIconEnumerator
    {
        /// <summary>
        /// Holds one dictionary per reel, indexed by reel number, so a reel index outside
        /// 0..reelCount-1 throws.
        /// </summary>
        private readonly IDictionary<uint, int>[] _mapping;

        public Slot221IconEnumerator(int reelCount, int lineCount) : base(reelCount, lineCount)
        {
            _mapping = new IDictionary<uint, int>[reelCount];
            for (int i = 0; i < reelCount; i++)
            {
                _mapping[i] = new Dictionary<uint, int>();
            }
        }

        public override int GetNext(int reelIndex, uint enumerationIndex)
        {
            if (_mapping[reelIndex].ContainsKey(enumerationIndex))
            {
                return _mapping[reelIndex][enumerationIndex];
            }

            return base.GetNext(reelIndex, enumerationIndex);
        }

        public void MapNudgedWinIndex(int reel, uint enumerationId, int iconId)
        {
            // A second mapping for the same position replaces the first, where Add alone would
            // throw on the duplicate key.
            if (_mapping[reel].ContainsKey(enumerationId))
            {
                _mapping[reel][enumerationId] = iconId;
                return;
            }
            
            _mapping[reel].Add(enumerationId, iconId);
        }

        public void ClearNudgedWinIndexes()
        {
            foreach (var indexMapping in _mapping)
            {
                indexMapping.Clear();
            }
        }
    }
}
