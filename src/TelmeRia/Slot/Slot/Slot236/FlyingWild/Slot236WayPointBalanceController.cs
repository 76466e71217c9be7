/*
 * Builds one way point for each pair of neighbouring reels. For a given reel it hands out the
 * least-loaded way point that covers it, counting each hand-out so that flights spread across the
 * shared way points until Reset clears the counts.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot236.FlyingWild
{
    public class Slot236WayPointBalanceController
    {
        private const int SingleControllerReelIndexCount = 2;
        private readonly IList<Slot236WayPointController> _wayPoints;

        public Slot236WayPointBalanceController(int reelCount, AbstractNode wayPointContainer, string wayPointNameTemplate)
        {
            // Way point i covers reels i and i+1. For example, 5 reels give 4 way points covering
            // {0,1}, {1,2}, {2,3} and {3,4}.
            var wayPointsCount = reelCount - 1;
            _wayPoints = new List<Slot236WayPointController>(wayPointsCount);
            for (int i = 0; i < wayPointsCount; i++)
            {
                var wayPointController = new Slot236WayPointController(
                    wayPointContainer.FindById(string.Format(wayPointNameTemplate, i)),
                    Enumerable.Range(i, SingleControllerReelIndexCount).ToList()
                );
                _wayPoints.Add(wayPointController);
            }
        }

        /// <summary>
        /// Ties go to the earliest way point because OrderBy is stable. For reel 2 the first call
        /// returns way point 1 and the next returns way point 2. First throws if no way point
        /// covers the reel.
        /// </summary>
        public Slot236WayPointController GetWayPoint(int reelIndex)
        {
            var wayPoint = _wayPoints
                .Where(i => i.ContainsReel(reelIndex))
                .OrderBy(i => i.ItemsCount)
                .First();
            wayPoint.PutItem();
            return wayPoint;
        }

        public void Reset()
        {
            foreach (var wayPoint in _wayPoints)
            {
                wayPoint.Reset();
            }
        }
    }
}
