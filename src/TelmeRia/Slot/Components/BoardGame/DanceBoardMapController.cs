/*
 * Moves around a circular board of points sorted by Index. Stepping forward goes to index + 1, and
 * from the last index it wraps to 0. On top of that step it builds paths, finds the next point of
 * given feature types, measures path lengths, and dims every point off a chosen path. It also
 * computes a perspective scale from a position's vertical offset to the first point's pivot, and
 * tells whether one point lies right of another. Every lookup goes through the indexer, which
 * scans the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Ext;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Components.BoardGame
{
    public class DanceBoardMapController : IDanceBoardMapController
    {
        private readonly Vector2D _mapOrigin;
        private readonly int _lastPointIndex;
        private readonly IDanceBoardConfig _config;
        private readonly IReadOnlyList<IDanceBoardPointController> _points;

        /// <summary>
        /// This is a linear search by Index. It returns null when no point has that index.
        /// </summary>
        public IDanceBoardPointController this[int pointIndex] =>
            _points.FirstOrDefault(p => p.Index == pointIndex);

        public DanceBoardMapController(IEnumerable<IDanceBoardPointController> points, IDanceBoardConfig config)
        {
            // The list must be non-empty, because First and Last below throw on an empty sequence.
            _points = points.OrderBy(p => p.Index).ToList();
            _config = config;
            _mapOrigin = _points.First().Pivot.GetTransformModel().Position;
            _lastPointIndex = _points.Last().Index;
        }

        /// <summary>
        /// Steps forward the given number of times with wrap-around. For example, with last index
        /// 9, starting at 8 with 3 steps gives 9, 0, 1, so point 1 is returned. Zero or negative
        /// steps return the starting point.
        /// </summary>
        public IDanceBoardPointController GetNextFrom(int fromPointIndex, int steps)
        {
            var result = fromPointIndex;

            for (int i = 0; i < steps; i++)
            {
                result = GetNextIndex(result);
            }

            return this[result];
        }

        /// <summary>
        /// The path includes the start point, so it holds steps + 1 entries. For example, indexFrom
        /// 2 with 2 steps gives points 2, 3, 4.
        /// </summary>
        public IList<IDanceBoardPointController> GetPath(int indexFrom, int steps)
        {
            var points = new List<IDanceBoardPointController>(steps + 1);

            var lastIndex = indexFrom;
            points.Add(this[lastIndex]);
            for (int i = 0; i < steps; i++)
            {
                var next = GetNext(lastIndex);
                lastIndex = next.Index;
                points.Add(next);
            }

            return points;
        }

        public IDanceBoardPointController GetNextPointByTypes(int currentPointIndex, IList<int> featureTypes)
        {
            IDanceBoardPointController next;
            var lastIndex = currentPointIndex;
            bool isFeatured;

            // The start point is only tested after a full lap. If no point has a matching feature
            // type, this loop never ends.
            do
            {
                next = GetNext(lastIndex);
                lastIndex = next.Index;

                isFeatured = next.FeatureType.IsPresent(featureTypes);
            } while (!isFeatured);

            return next;
        }

        public int GetPathLength(int startIndex, int endIndex)
        {
            // The start is subtracted, so equal indexes give 0. The end must be reachable by
            // stepping forward, or GetPathPointsIndexes loops forever.
            return GetPathPointsIndexes(startIndex, endIndex).Count - 1;
        }

        public void HighlightPath(int startIndex, int endIndex)
        {
            IList<int> pathIndexes = GetPathPointsIndexes(startIndex, endIndex);

            // Reference wrappers ignore IsEnabled, so each reference index on the path is swapped
            // for the index of the real point it forwards to. That keeps the real point enabled.
            var replaceable = _config.ReferencePoints.Where(p => pathIndexes.Contains(p.Key));
            foreach (var replaceMap in replaceable)
            {
                pathIndexes.Remove(replaceMap.Key);
                pathIndexes.Add(replaceMap.Value);
            }

            // Looks up each point by index 0 to Count - 1. Setting IsEnabled on a reference
            // wrapper has no effect.
            for (int i = 0; i < _points.Count; i++)
            {
                var point = this[i];
                point.IsEnabled = pathIndexes.Contains(point.Index);
            }
        }

        public void ResetPath()
        {
            _points.ForEach(p => p.IsEnabled = true);
        }

        /// <summary>
        /// The scale is 1.004 raised to the vertical offset. An offset of 0 gives 1, an offset of
        /// 100 gives about 1.49, and negative offsets give values below 1. X and Y share the same
        /// value.
        /// </summary>
        public Vector2D GetPerspectiveScale(Vector2D position)
        {
            var diff = position - _mapOrigin;
            var coefficient = Calculate(diff.Y, 1.004f);
            return new Vector2D(coefficient, coefficient);
        }

        /// <summary>
        /// Compares pivot X positions. An equal X counts as not forward.
        /// </summary>
        public bool IsPointForward(int startIndex, int endIndex)
        {
            var start = this[startIndex];

            var diff = this[endIndex].Pivot.TransformModel.PositionX - start.Pivot.TransformModel.PositionX;
            return diff > 0;
        }

        private float Calculate(float diff, float coefficient)
        {
            return (float)Math.Pow(coefficient, diff);
        }

        private IList<int> GetPathPointsIndexes(int startIndex, int endIndex)
        {
            var result = new List<int> {startIndex};

            var current = startIndex;
            while (current != endIndex)
            {
                current = GetNextIndex(current);
                result.Add(current);
            }

            return result;
        }

        private IDanceBoardPointController GetNext(int index)
        {
            return this[GetNextIndex(index)];
        }

        /// <summary>
        /// Wraps to 0 only at _lastPointIndex. Any other index, including one past the end, simply
        /// increments.
        /// </summary>
        private int GetNextIndex(int index)
        {
            if (index == _lastPointIndex)
            {
                return 0;
            }

            return index + 1;
        }
    }
}
