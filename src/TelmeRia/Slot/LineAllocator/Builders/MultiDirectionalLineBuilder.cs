/*
 * Builds lines whose cells may visit reels in any order. Each line is a start boundary point, the
 * centre of every CellsMD cell and an end boundary point, all moved by one shift value. That shift
 * is chosen so that no point lands on a position already used by a line built earlier in the same
 * BuildLines call, and those positions are tracked in _positionsCache. Sorting, overlap correction
 * and snapping are turned off, so lines stay in config order and the shift alone keeps them apart.
 */
using System;
using System.Collections.Generic;
using Monosyne;
using Monosyne.Polyline;
using TelmeRia.Slot.LineAllocator.Configs;

namespace TelmeRia.Slot.LineAllocator.Builders
{
    public class MultiDirectionalLineBuilder : LineBuilder
    {
        /// <summary>
        /// Every point placed so far in the current BuildLines call; cleared at the start of each
        /// call.
        /// </summary>
        private readonly HashSet<Vector2D> _positionsCache = new HashSet<Vector2D>();

        public MultiDirectionalLineBuilder(ReelsConfig reelsConfig, float lineDistanceFactor)
            : base(reelsConfig, lineDistanceFactor)
        {
        }

        protected override int GetCellsCount(InternalLineItemConfig lineConfig)
        {
            return lineConfig.CellsMD.Length;
        }

        /// <summary>
        /// Reel and row both come from the step's CellsMD entry, so consecutive steps can jump
        /// between reels.
        /// </summary>
        protected override Vector2D GetPotentialPoint(int lineStepIndex, InternalLineItemConfig lineConfig)
        {
            var point = new Vector2D(
                _reelsConfig.SymbolOffset.X,
                _reelsConfig.SymbolOffset.Y +
                _reelsConfig.ReelOffset[lineConfig.CellsMD[lineStepIndex].GetReel()] * _reelsConfig.SymbolSize.Y);
            
            point.X += lineConfig.CellsMD[lineStepIndex].GetReel() * _reelsConfig.SymbolSize.X +
                       _reelsConfig.SymbolSize.X / 2;
            
            point.Y += lineConfig.CellsMD[lineStepIndex].GetLine() * _reelsConfig.SymbolSize.Y +
                       _reelsConfig.SymbolSize.Y / 2;
            
            return point;
        }

        protected override PolylinePoints[] BuildLines(IEnumerable<InternalLineItemConfig> lineConfig)
        {
            _positionsCache.Clear();

            return base.BuildLines(lineConfig);
        }

        protected override PolylinePoints MakePolylineData(InternalLineItemConfig lineConfig)
        {
            var points = new List<PolylinePoint>();

            // Building the line from its start point through the configured cells to its end point
            int cellsCount = GetCellsCount(lineConfig);
            float shiftValue = GetShiftValue(lineConfig);

            var startPosition = ShiftBoundaryPoint(lineConfig.StartAt, shiftValue);
            points.Add(new PolylinePoint(startPosition, lineConfig.Color));
            _positionsCache.Add(startPosition);

            // Cell centres move diagonally by the shift, while boundary points move along one axis
            // (see GetBoundaryShift).
            var sv = new Vector2D(shiftValue, shiftValue);
            for (int current = 0; current < cellsCount; current++)
            {
                Vector2D pos = GetPotentialPoint(current, lineConfig) + sv;
                points.Add(new PolylinePoint(pos, lineConfig.Color));
                _positionsCache.Add(pos);
            }

            var endPosition = ShiftBoundaryPoint(lineConfig.EndAt, shiftValue);
            points.Add(new PolylinePoint(endPosition, lineConfig.Color));
            _positionsCache.Add(endPosition);

            return new PolylinePoints(points.ToArray());
        }

        protected override void SortLinesData(List<Tuple<int, PolylinePoints>> data)
        {
            // Sorting is not necessary for Multidirectional lines
        }

        protected override void CorrectPolylineData(PolylinePoints data)
        {
            // Correction is not necessary for Multidirectional lines
        }

        protected override void RemoveInsignificantDiffs(PolylinePoints line)
        {
            // Removing insignificant diff is not necessary for Multidirectional lines
        }

        /// <summary>
        /// Tries shifts 0, +f, -f, +2f, -2f … (f = _lineDistanceFactor * coef) until no point lands
        /// on a cached position. When a candidate exceeds maxValue, coef halves and the sequence
        /// restarts at 0. E.g. f = 4 with maxValue 28 tries up to ±28 and then continues in steps
        /// of 2.
        /// </summary>
        private float GetShiftValue(InternalLineItemConfig config)
        {
            var i = 0;
            var j = 0;
            var coef = 1f;
            // Limit is 70% of half the smaller frame side; a 100 by 80 frame gives 28.
            var maxValue = Math.Min(_reelsConfig.FrameSize.Width, _reelsConfig.FrameSize.Height) / 2f * 0.7;
            var value = 0f;
            
            do
            {
                value = _lineDistanceFactor * i * ((j % 2) == 0 ? -1 : 1) * coef;

                if (j % 2 == 0)
                {
                    i++;
                }

                j++;

                if (Math.Abs(value) > maxValue)
                {
                    coef /= 2;
                    i = 0;
                    j = 0;
                }
            } while (Math.Abs(value) > maxValue ||
                     _positionsCache.Contains(ShiftBoundaryPoint(config.StartAt, value)) ||
                     _positionsCache.Contains(ShiftBoundaryPoint(config.EndAt, value)) ||
                     IsAnyPointOverlaps(config, value));

            return value;
        }

        /// <summary>
        /// True when any cell centre, moved by the shift, exactly matches a cached position.
        /// </summary>
        private bool IsAnyPointOverlaps(InternalLineItemConfig config, float shiftValue)
        {
            var sv = new Vector2D(shiftValue, shiftValue);

            for (int i = 0; i < config.CellsMD.Length; i++)
            {
                if (_positionsCache.Contains(GetPotentialPoint(i, config) + sv))
                {
                    return true;
                }
            }

            return false;
        }

        private Vector2D ShiftBoundaryPoint(Vector2D point, float shiftValue)
        {
            Vector2D boundaryShift = GetBoundaryShift(point, shiftValue);

            return point + boundaryShift;
        }

        /// <summary>
        /// Points at X = 0 or X = SlotSize.Width shift along Y, so they stay on those edges; all
        /// other points shift along X.
        /// </summary>
        private Vector2D GetBoundaryShift(Vector2D point, float shiftValue)
        {
            if (point.X > 0.00001f && Math.Abs(_reelsConfig.SlotSize.Width - point.X) > 0.00001f)
            {
                return new Vector2D(shiftValue, 0);
            }

            return new Vector2D(0, shiftValue);
        }
    }
}
