/*
 * Turns slot line configs into polylines across the reel grid, and also builds rectangle outlines
 * for each symbol cell and each reel. Build calls BuildLines, which makes one raw polyline per
 * config through the cell centres from GetPotentialPoint and moves its ends toward the config's
 * StartAt and EndAt. The lines are then sorted by point count. In that order, CorrectPolylineData
 * pushes apart segments that overlap earlier placed ones, and RemoveInsignificantDiffs snaps
 * near-equal coordinates. Subclasses override the virtual steps to change cell lookup, sorting or
 * correction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Polyline;
using TelmeRia.Slot.LineAllocator.Configs;

namespace TelmeRia.Slot.LineAllocator.Builders
{
    public class LineBuilder
    {
        /// <summary>
        /// SymbolSize is the cell pitch, SymbolOffset the grid origin and ReelOffset a per-reel
        /// vertical offset counted in symbol heights; FrameSize and PushpinSize limit how far a
        /// segment may be moved.
        /// </summary>
        protected ReelsConfig _reelsConfig;
        /// <summary>
        /// Unit of each shift step in CorrectPolylineData, also handed to Line.OverlapWith.
        /// </summary>
        protected float _lineDistanceFactor;

        /// <summary>
        /// Placed segments grouped by a key built from segment angle and segment index. It is never
        /// cleared, so segments from earlier Build calls on this instance still take part in
        /// overlap checks.
        /// </summary>
        private Dictionary<int, List<Line>> _linesCache;
        private const float ToleranceF = 0.01f;

        public LineBuilder(ReelsConfig reelsConfig, float lineDistanceFactor)
        {
            _linesCache = new Dictionary<int, List<Line>>();
            _reelsConfig = reelsConfig;
            _lineDistanceFactor = lineDistanceFactor;
        }

        public LineModel Build(IEnumerable<InternalLineItemConfig> lineConfig, Size symbolSize)
        {
            PolylinePoints[] linesData = BuildLines(lineConfig);
            PolylinePoints[] symbolsData =
                BuildSymbolBounds(symbolSize);
            // Reel outline height spans all rows minus the gap below the last symbol; e.g. a row
            // pitch of 100, 3 rows and a symbol height of 90 give 300 - 10 = 290.
            PolylinePoints[] reelsData =
                BuildReelBounds(new Size(
                    symbolSize.Width,
                    (int) (_reelsConfig.SymbolSize.Y * _reelsConfig.LineCount
                           - (_reelsConfig.SymbolSize.Y - symbolSize.Height))));

            return new LineModel
            {
                LinesData = new PolylineSheet(linesData),
                SymbolsData = new PolylineSheet(symbolsData),
                ReelsData = new PolylineSheet(reelsData),
            };
        }

        /// <summary>
        /// Each polyline is paired with its config index, so the result array keeps config order
        /// whatever order the sort gives.
        /// </summary>
        protected virtual PolylinePoints[] BuildLines(IEnumerable<InternalLineItemConfig> lineConfig)
        {
            var points = new List<Tuple<int, PolylinePoints>>();
            InternalLineItemConfig[] items = lineConfig.ToArray();

            for (int i = 0; i < items.Length; i++)
            {
                InternalLineItemConfig item = items[i];
                points.Add(new Tuple<int, PolylinePoints>(i, MakePolylineData(item)));
            }

            // The sort sets the correction order: lines handled first keep their place and later
            // ones are shifted around them.
            SortLinesData(points);

            int linesCount = points.Count;
            var result = new PolylinePoints[linesCount];
            for (var i = 0; i < linesCount; i++)
            {
                var polylinePoints = points[i].Item2;
                CorrectPolylineData(polylinePoints);
                RemoveInsignificantDiffs(polylinePoints);

                result[points[i].Item1] = polylinePoints;
            }

            return result;
        }

        protected virtual void SortLinesData(List<Tuple<int, PolylinePoints>> data)
        {
            data.Sort(new PolylineDataComparer());
        }

        /// <summary>
        /// Copies a coordinate of point i into point i + 1 when the two differ by a nonzero amount
        /// below ToleranceF; e.g. Y values 200 and 200.004 both become 200. Each point is compared
        /// with its already snapped predecessor, and the bound Length - 2 leaves the last point
        /// untouched.
        /// </summary>
        protected virtual void RemoveInsignificantDiffs(PolylinePoints line)
        {
            for (int i = 0; i < line.Points.Length - 2; i++)
            {
                PolylinePoint firstPoint = line.Points[i];
                PolylinePoint secondPoint = line.Points[i + 1];

                float newX = secondPoint.Point.X;
                float newY = secondPoint.Point.Y;

                if (HasInsignificantDiff(firstPoint.Point.X, secondPoint.Point.X))
                {
                    newX = firstPoint.Point.X;
                }

                if (HasInsignificantDiff(firstPoint.Point.Y, secondPoint.Point.Y))
                {
                    newY = firstPoint.Point.Y;
                }

                Vector2D.Set(newX, newY, ref line.Points[i + 1].Point);
            }
        }

        private static bool HasInsignificantDiff(float value1, float value2)
        {
            float diff = Math.Abs(value1 - value2);
            return diff < ToleranceF && diff > 0;
        }

        protected PolylinePoints[] BuildSymbolBounds(Size symbolSize)
        {
            int reelsCount = _reelsConfig.ReelCount;
            int rowCount = _reelsConfig.LineCount;
            var result = new PolylinePoints[reelsCount * rowCount];

            for (int r = 0; r < rowCount; r++)
            {
                for (int l = 0; l < reelsCount; l++)
                {
                    // Row-major order: with 5 reels, row 2, reel 3 lands at index 2 * 5 + 3 = 13.
                    result[r * reelsCount + l] = MakeSymbolBoundData(l, r, symbolSize);
                }
            }

            return result;
        }

        protected PolylinePoints[] BuildReelBounds(Size reelSize)
        {
            var result = new PolylinePoints[_reelsConfig.ReelCount];

            for (int l = 0; l < _reelsConfig.ReelCount; l++)
            {
                result[l] = MakeSymbolBoundData(l, 0, reelSize);
            }

            return result;
        }

        protected virtual int GetCellsCount(InternalLineItemConfig lineConfig)
        {
            return lineConfig.Cells.Length;
        }

        /// <summary>
        /// Centre of the line's cell on a reel; e.g. SymbolOffset (10, 20), SymbolSize (100, 80),
        /// reel 2 with ReelOffset 0.5 and cell 1 give X = 10 + 200 + 50 = 260 and Y = 20 + 40 + 80
        /// + 40 = 180.
        /// </summary>
        protected virtual Vector2D GetPotentialPoint(int reelNumber, InternalLineItemConfig lineConfig)
        {
            var point = new Vector2D(
                    _reelsConfig.SymbolOffset.X,
              _reelsConfig.SymbolOffset.Y + _reelsConfig.ReelOffset[reelNumber] * _reelsConfig.SymbolSize.Y);
            point.X += reelNumber * _reelsConfig.SymbolSize.X + _reelsConfig.SymbolSize.X / 2;
            point.Y += lineConfig.Cells[reelNumber] * _reelsConfig.SymbolSize.Y + _reelsConfig.SymbolSize.Y / 2;
            return point;
        }

        /// <summary>
        /// Closed five-point outline from the cell's grid corner (plus the reel offset) through (x,
        /// y + h), (x + w, y + h), (x + w, y) and back. Position follows the SymbolSize pitch while
        /// the size comes from symbolSize.
        /// </summary>
        private PolylinePoints MakeSymbolBoundData(int reelIndex, int lineIndex, Size symbolSize)
        {
            var points = new List<PolylinePoint>();
            Vector2D basePoint = new Vector2D(
                _reelsConfig.SymbolOffset.X + reelIndex * _reelsConfig.SymbolSize.X,
                _reelsConfig.SymbolOffset.Y + lineIndex * _reelsConfig.SymbolSize.Y);

            float reelOffset = _reelsConfig.ReelOffset[reelIndex] * _reelsConfig.SymbolSize.Y;
            points.Add(new PolylinePoint(new Vector2D(basePoint.X, basePoint.Y + reelOffset)));
            points.Add(new PolylinePoint(new Vector2D(basePoint.X, basePoint.Y + symbolSize.Height + reelOffset)));
            points.Add(new PolylinePoint(new Vector2D(basePoint.X + symbolSize.Width,
                basePoint.Y + symbolSize.Height + reelOffset)));
            points.Add(new PolylinePoint(new Vector2D(basePoint.X + symbolSize.Width, basePoint.Y + reelOffset)));
            points.Add(new PolylinePoint(new Vector2D(basePoint.X, basePoint.Y + reelOffset)));

            return new PolylinePoints(points.ToArray());
        }

        // The method makes a correction of line after build.
        // It's necessary, because without the method the lines will be a bit wrong if all conditions are satisfied.
        // For example, 1 point in line is one symbol higher than 2 point.
        // And between 1 and 2 point, symbol and frame occupy the maximum distance.
        // It means that the line can't overlap between two points without additional adjustment.
        protected virtual void CorrectPolylineData(PolylinePoints data)
        {
            // pointsArr is data's own array, so positions written back at the end of each pass are
            // what BuildLines stores.
            PolylinePoint[] pointsArr = data.Points;
            
            var points = new List<PolylinePoint>(data.Points);
            int pointsCount = pointsArr.Length;
            // Segment pirIndex shares its end point with segment pirIndex + 1, so shifting it also
            // moves where the next segment starts.
            for (var pirIndex = 0; pirIndex < pointsCount - 1; pirIndex++)
            {
                // Result
                var line = new Line(pointsArr[pirIndex], pointsArr[pirIndex + 1]);

                // Additional internal variables
                int inner = 10;
                bool top = true;
                int mult = 1;
                
                // Current Line
                var currentPosition = new Line(new PolylinePoint(line.Start), new PolylinePoint(line.End));
                // Bucket key: angle times 100 plus segment index times 10000, truncated; e.g.
                // angle 0.25 on segment 2 gives 25 + 20000 = 20025. Only segments with the same
                // index and nearly equal angle are checked against each other.
                var coefficient = (int)(currentPosition.Angle * 100f + pirIndex * 10000); 
                    
                // Cache
                if (!_linesCache.TryGetValue(coefficient, out var linesCache))
                {
                    // The first segment in a bucket has nothing to collide with, so it is stored
                    // unchanged.
                    linesCache = new List<Line>();
                    linesCache.Add(line);

                    _linesCache.Add(coefficient, linesCache);
                    continue;
                }

                // Moving line by growing steps of distanceFactor up-down from current position
                // to find the new position where lines are not overlapping each other
                while (true)
                {
                    top = !top;
                    bool shifted = false;
                    
                    for (int position = 0, positionsCount = linesCache.Count; position < positionsCount; position++)
                    {
                        if (!currentPosition.OverlapWith(linesCache[position], _lineDistanceFactor))
                        {
                            continue;
                        }

                        // If lines are overlapping
                        // Shifting the current line up-down
                        
                        // Calculating the new line shift
                        // If this line isn't the first one
                        // Taking the angle of the previous segment as the start shift angle
                        float shiftStartZ = 0;
                        if (pirIndex > 0)
                        {
                            shiftStartZ = Vector2D.Angle(ref pointsArr[pirIndex - 1].Point, ref pointsArr[pirIndex].Point);
                        }

                        // Calculating the new line shift
                        // If this line isn't the last one
                        // Taking the angle of the next segment as the end shift angle
                        float shiftEndZ = 0;
                        if (pirIndex < pointsCount - 2)
                        {
                            shiftEndZ = Vector2D.Angle(ref pointsArr[pirIndex + 1].Point, ref pointsArr[pirIndex + 2].Point);
                        }

                        // The first segment has no previous angle and the last has no next one, so
                        // the missing side takes the other side's angle; a single-segment line
                        // keeps 0 for both.
                        if (Math.Abs(shiftStartZ) < 1e-05f && pirIndex == 0)
                        {
                            shiftStartZ = shiftEndZ;
                        }

                        if (Math.Abs(shiftEndZ) < 1e-05f && pirIndex == pointsCount - 2)
                        {
                            shiftEndZ = shiftStartZ;
                        }

                        // top starts true and flips before every pass, so the steps are +1, -2,
                        // +3, -4 … and, applied cumulatively, put the segment at +1, -1, +2, -2 …
                        // steps from its start.
                        float shiftYValue = top
                            ? -mult * _lineDistanceFactor
                            : mult * _lineDistanceFactor;

                        currentPosition.Shift(new Vector2D(shiftYValue, 0), shiftStartZ, shiftEndZ,
                            pirIndex == 0,
                            pirIndex == pointsCount - 2);

                        // Check the line out of field. If it's out - rollback positions
                        Vector2D startOffset = currentPosition.Start - points[pirIndex].Point;
                        startOffset = new Vector2D(Math.Abs(startOffset.X), Math.Abs(startOffset.Y));

                        Vector2D endOffset = currentPosition.End - points[pirIndex + 1].Point;
                        endOffset = new Vector2D(Math.Abs(endOffset.X), Math.Abs(endOffset.Y));

                        // End segments meet the pushpins, so their vertical movement is limited to
                        // half the pushpin height; inner segments may move up to half the frame
                        // size on each axis.
                        if (pirIndex == 0 || pirIndex == pointsCount - 2)
                        {
                            if (Math.Abs(startOffset.Y) >= _reelsConfig.PushpinSize.Height / 2 ||
                                Math.Abs(endOffset.Y) >= _reelsConfig.PushpinSize.Height / 2 ||
                                Math.Abs(endOffset.X) >= _reelsConfig.FrameSize.Width / 2)
                            {
                                // Out of bounds: the segment reverts to the points in pointsArr
                                // and the search ends with shifted still false.
                                currentPosition.Start = pointsArr[pirIndex].Point;
                                currentPosition.End = pointsArr[pirIndex + 1].Point;
                                break;
                            }
                        }
                        else
                        {
                            if (Math.Abs(startOffset.X) >= _reelsConfig.FrameSize.Width / 2 ||
                                Math.Abs(startOffset.Y) >= _reelsConfig.FrameSize.Height / 2 ||
                                Math.Abs(endOffset.X) >= _reelsConfig.FrameSize.Width / 2 ||
                                Math.Abs(endOffset.Y) >= _reelsConfig.FrameSize.Height / 2)
                            {
                                currentPosition.Start = pointsArr[pirIndex].Point;
                                currentPosition.End = pointsArr[pirIndex + 1].Point;
                                break;
                            }
                        }
                        
                        shifted = true;
                        break;
                    }

                    // If shifting ended - break the loop
                    if (!shifted || --inner <= 0)
                    {
                        break;
                    }

                    mult += 1;
                }

                // Adding a new line position to the cache
                line.Start = currentPosition.Start;
                line.End = currentPosition.End;
                pointsArr[pirIndex].Point = currentPosition.Start;
                pointsArr[pirIndex + 1].Point = currentPosition.End;
                    
                linesCache.Add(line);
            }
        }

        // Update internal line points values from the line object 
        private void UpdatePointsElement(List<PolylinePoint> list, int index, Line line)
        {
            list[index] = new PolylinePoint(line.Start, list[index].Color);
            list[index + 1] = new PolylinePoint(line.End, list[index + 1].Color);
        }

        /// <summary>
        /// Builds one raw line from the cell centres with collinear ones dropped, adds horizontal
        /// lead-ins to StartAt.X and EndAt.X, then moves the end segments toward StartAt.Y and
        /// EndAt.Y.
        /// </summary>
        protected virtual PolylinePoints MakePolylineData(InternalLineItemConfig lineConfig)
        {
            var points = new List<PolylinePoint>();

            // Firstly building the left to right (reel #0 to last reel #n) line.
            // Standard line formed by the points which cells are in the config
            int current = 0;
            int cellsCount = GetCellsCount(lineConfig);
            // Angles are measured from the segment start p, so for cells in rows 1, 1, 1, 0, 0 the
            // reel 1 point is skipped and points stay at reels 0, 2, 3 and 4.
            while (current < cellsCount - 1)
            {
                Vector2D pos = GetPotentialPoint(current, lineConfig);
                var p = new PolylinePoint(pos, lineConfig.Color);
                Vector2D nextPos = GetPotentialPoint(current + 1, lineConfig);
                float pAngle = Vector2D.Angle(ref p.Point, ref nextPos);
                
                // It saves the line from creating colinear points (when angle is the same)
                float angle = pAngle;
                do
                {
                    current += 1;
                    if (current >= cellsCount - 1) continue;

                    nextPos = GetPotentialPoint(current + 1, lineConfig);
                    angle = pAngle;
                    pAngle = Vector2D.Angle(ref p.Point, ref nextPos);
                } while (current < cellsCount - 1 && Math.Abs(angle - pAngle) < 1e-05f);

                points.Add(p);
            }

            // When algorithm comes to the boundary we should add last line point as well
            Vector2D lastPos = GetPotentialPoint(current, lineConfig);
            points.Add(new PolylinePoint(lastPos, lineConfig.Color));

            // CORP:
            // The next two if blocks will make a straight line output under the left corp of the reel
            // if we got the line from the 1st reel.
            // Also it is correcting the unstraight lines
            PolylinePoint point0 = points[0];
            PolylinePoint point1 = points[1];
            // A horizontal first segment is stretched by moving its start to StartAt.X; otherwise
            // a new point at StartAt.X on the same height adds a horizontal lead-in. The right
            // edge below follows the same rule with EndAt.X.
            if (Math.Abs(Vector2D.Angle(ref point0.Point, ref point1.Point)) < 1e-05f)
            {
                points[0] = new PolylinePoint(new Vector2D(lineConfig.StartAt.X, points[0].Point.Y), points[0].Color);
            }
            else
            {
                points.Insert(0,
                    new PolylinePoint(new Vector2D(lineConfig.StartAt.X, points[0].Point.Y), lineConfig.Color));
            }

            // And the same algorithm works with the right edge
            point0 = points[points.Count - 2];
            point1 = points[points.Count - 1];
            if (Math.Abs(Vector2D.Angle(ref point0.Point, ref point1.Point)) < 1e-05f)
            {
                points[points.Count - 1] = new PolylinePoint(
                    new Vector2D(lineConfig.EndAt.X, points[points.Count - 1].Point.Y),
                    points[points.Count - 1].Color);
            }
            else
            {
                points.Add(new PolylinePoint(
                    new Vector2D(lineConfig.EndAt.X, points[points.Count - 1].Point.Y),
                    lineConfig.Color));
            }


            // Moving the line according to the config value if it's possible
            // In case of impossibLl shift it to the best point to avoid overlaps
            // Start point
            var lineStart = new Line(points[0], points[1]);
            
            // End point
            var lineEnd = new Line(points[points.Count - 2], points[points.Count - 1]);
            
            // Special case if line is straight 
            if (points.Count <= 2)
            {
                // With only two points the line is one segment. It is moved by the vertical gap to
                // StartAt.Y with both end angles at a right angle and returned before the end-side
                // handling.
                float baseShift =
                    lineConfig.StartAt.Y -
                    points[0].Point.Y;
                
                var shift = new Vector2D(baseShift, 0);
                lineStart.Shift(shift, Convert.ToSingle(0.5f * Math.PI), Convert.ToSingle(0.5f * Math.PI), true, true);
                UpdatePointsElement(points, 0, lineStart);
                
                return new PolylinePoints(points.ToArray());
            }
            
            float baseValue =
                lineConfig.StartAt.Y -
                points[0].Point.Y;
            point0 = points[1];
            point1 = points[2];

            // Angle of the segment after the lead-in, used as the shift angle and to scale the
            // shift.
            float shiftMask = Vector2D.Angle(ref point0.Point, ref point1.Point);
            // A gap above half the frame height is bridged, not shifted: the first cell centre is
            // kept as a corner (inserted if missing) and only the lead-in start moves to
            // StartAt.Y.
            if (Math.Abs(baseValue) > _reelsConfig.FrameSize.Height / 2)
            {
                var firstPr = GetPotentialPoint(0, lineConfig);
                if (!firstPr.Equals(points[1].Point))
                {
                    points.Insert(1, new PolylinePoint(firstPr, lineConfig.Color));
                }

                points[0] = new PolylinePoint(new Vector2D(points[0].Point.X, lineConfig.StartAt.Y),
                    points[0].Color);
            }
            else
            {
                // The vertical gap is divided by the sine of that angle; e.g. a gap of 20 with a
                // sine of 0.5 gives a shift amount of 40.
                var shift = new Vector2D(
                    baseValue /
                    Convert.ToSingle(Math.Sin(shiftMask)),
                    0f);

                lineStart.Shift(shift, shiftMask, shiftMask, true, false);
                UpdatePointsElement(points, 0, lineStart);
            }

            // Mirror of the start side, using EndAt.Y, the segment before the lead-out and the
            // last cell centre.
            baseValue = lineConfig.EndAt.Y - 
                        points[points.Count - 1].Point.Y;
            
            point0 = points[points.Count - 3];
            point1 = points[points.Count - 2];
            
            shiftMask = Vector2D.Angle(ref point0.Point, ref point1.Point);
            if (Math.Abs(baseValue) > _reelsConfig.FrameSize.Height / 2)
            {
                var firstPr = GetPotentialPoint(cellsCount - 1, lineConfig);
                if (!firstPr.Equals(points[points.Count - 2].Point))
                {
                    points.Insert(points.Count - 1, new PolylinePoint(firstPr, lineConfig.Color));
                }

                points[points.Count - 1] = new PolylinePoint(
                    new Vector2D(points[points.Count - 1].Point.X, lineConfig.EndAt.Y),
                    points[points.Count - 1].Color);
            }
            else
            {
                
                var shift = new Vector2D(
                    baseValue /
                    Convert.ToSingle(Math.Sin(shiftMask)),
                    0f);

                lineEnd.Shift(shift, shiftMask, shiftMask, false, true);
                UpdatePointsElement(points, points.Count - 2, lineEnd);
            }

            // Finish
            return new PolylinePoints(points.ToArray());
        }
    }
}
