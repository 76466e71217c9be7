/*
 * Extends the base symbol enumerator so that a reel marked for nudging returns one fixed extra
 * icon for a single enumeration id just outside its mapped window. SetNudgingDirection stores a
 * direction and an extra icon for a reel. The next SetMappedWinIndex call for that reel turns them
 * into a target enumeration id. GetNext then returns the extra icon for that id whenever the id is
 * not among the reel's mapped ids. SetNudgingActive(false) or ClearNudgingData discards the stored
 * data.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot124;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot205
{
    internal class Slot205SymbolEnumerator : SymbolEnumerator, IIconMovingEnumerator
    {
        private readonly Dictionary<int, Tuple<uint, int>> _nudgedEnumerationIds = new Dictionary<int, Tuple<uint, int>>();
        private readonly Dictionary<int, Tuple<int, int>> _nudgingDirections = new Dictionary<int, Tuple<int, int>>();

        public Slot205SymbolEnumerator(int reelCount, int lineCount, List<Symbol> symbols, Func<int, int> func)
            : base(reelCount, lineCount, symbols, func)
        {
        }

        public override int GetNext(int reelIndex, uint enumerationIndex)
        {
            // FindIndex yields -1 when the id is not in this reel's mapped window, and only then
            // may the nudged icon replace the base result.
            int iconIndex = Array.FindIndex(MappedWinIndex[reelIndex], arg => arg == enumerationIndex);

            if (_nudgedEnumerationIds.ContainsKey(reelIndex) && _nudgedEnumerationIds[reelIndex].Item1 == enumerationIndex && iconIndex == -1)
            {
                return _nudgedEnumerationIds[reelIndex].Item2;
            }

            return base.GetNext(reelIndex, enumerationIndex);
        }

        public void SetNudgingActive(int reelIndex, bool isActive)
        {
            // Passing true does nothing here; data is only ever dropped.
            if (!isActive)
            {
                _nudgedEnumerationIds.Remove(reelIndex);
                _nudgingDirections.Remove(reelIndex);
            }
        }

        public void ClearNudgingData()
        {
            _nudgedEnumerationIds.Clear();
            _nudgingDirections.Clear();
        }

        public void SetNudgingDirection(int reel, int direction, int extraIcon)
        {
            // Dictionary.Add throws if the reel already has a pending direction, so it must be
            // consumed or cleared first.
            _nudgingDirections.Add(reel, new Tuple<int, int>(direction, extraIcon));
        }

        public override void SetMappedWinIndex(int reel, int line, uint enumerationId)
        {
            base.SetMappedWinIndex(reel, line, enumerationId);

            if (_nudgingDirections.ContainsKey(reel))
            {
                var directionTuple = _nudgingDirections[reel];
                Tuple<uint, int> tuple = directionTuple.Item1 == 1
                    ? new Tuple<uint, int>(enumerationId + 1 + (uint)line, directionTuple.Item2)
                    : new Tuple<uint, int>(enumerationId - 1 - (uint)(LineCount - line - 1), directionTuple.Item2);
                _nudgedEnumerationIds.Add(reel, tuple);
                // Removing the direction makes the first mapped line consume it, so later lines of
                // the same reel add nothing.
                _nudgingDirections.Remove(reel);
            }
        }
    }
}
