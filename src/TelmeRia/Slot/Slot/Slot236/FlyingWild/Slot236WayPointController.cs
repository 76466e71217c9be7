/*
 * Holds one way point node, the pair of reels it serves and a load count kept by the balance
 * controller. It turns a target icon position into a row-by-row list of points that a flight
 * passes through after reaching the way point.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot236.FlyingWild
{
    public class Slot236WayPointController
    {
        public readonly AbstractNode WayPoint;
        public readonly IList<int> ReelIndexes;
        private readonly CircularIterator<int> _reeIterator;
        public int ItemsCount { get; private set; }

        public Slot236WayPointController(AbstractNode wayPoint, IList<int> reelIndexes)
        {
            WayPoint = wayPoint;
            ReelIndexes = reelIndexes;
            _reeIterator = new CircularIterator<int>(ReelIndexes, -1);
        }

        public bool ContainsReel(int reelIndex)
        {
            return ReelIndexes.Contains(reelIndex);
        }

        public void PutItem()
        {
            ItemsCount++;
        }

        public void Reset()
        {
            ItemsCount = 0;
        }

        /// <summary>
        /// Produces position.Line + 1 points, one for each row from 0 down to the target row. X
        /// comes from the iterator and Y is the row.
        /// </summary>
        public IList<Point> CalculatePath(IconIndex position)
        {
            var path = new List<Point>();
            // Resetting first makes each path independent of earlier calls on the shared iterator.
            _reeIterator.Reset();
            var reelIndex = ReelIndexes.IndexOf(position.Reel);
            // The number of advances before the loop depends on whether the reel's slot in
            // ReelIndexes and the row have the same parity. For example, slot 1 and row 2 differ,
            // so the iterator advances once and then three points are produced.
            var startReelIndex = CalculateStartReelIndex(reelIndex, position.Line); 
            for (var i = 0; i < startReelIndex; i++)
            {
                _reeIterator.MoveNext();
            }
            for (var lineIndex = 0; lineIndex <= position.Line; lineIndex++)
            {
                _reeIterator.MoveNext();
                var r = _reeIterator.Current;
                path.Add(new Point(r, lineIndex));
            }
            return path;
        }

        private int CalculateStartReelIndex(int reelIndex, int lineIndex)
        {
            return IsOdd(reelIndex) == IsOdd(lineIndex) ? 0 : 1;
        }

        private bool IsOdd(int value)
        {
            return value % 2 != 0;
        }
    }
}
