/*
 * Data carriers for the progress panel: a point on the progress track, and a level snapshot
 * holding its current point and the icons to animate.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Slot.Slot190.ProgressPanel
{
    public class Slot190ProgressPoint
    {
        public Slot190ProgressPoint(int index, int coordinate, bool isWin, double winAmount)
        {
            Index = index;
            Coordinate = coordinate;
            IsWin = isWin;
            WinAmount = winAmount;
        }

        public int Index { get; }
        public int Coordinate { get; }
        public bool IsWin { get; }
        /// <summary>
        /// This is the only settable property, so the win amount can change after the point is
        /// created.
        /// </summary>
        public double WinAmount { get; set; }
    }

    public class Slot190ProgressViewData
    {
        public int LevelNumber { get; }
        public int LevelSize { get; }
        public Slot190ProgressPoint CurrentPoint { get; }
        public bool IsCleanStart { get; }
        public IList<IconIndex> IconsToAnimate { get; }

        public Slot190ProgressViewData(
            int levelNumber,
            int levelSize,
            Slot190ProgressPoint currentPoint,
            bool isCleanStart,
            IList<IconIndex> iconsToAnimate = null)
        {
            LevelNumber = levelNumber;
            LevelSize = levelSize;
            CurrentPoint = currentPoint;
            IsCleanStart = isCleanStart;
            // A null list becomes a new empty list, so readers never see a null IconsToAnimate.
            IconsToAnimate = iconsToAnimate ?? new List<IconIndex>();
        }
    }
}
