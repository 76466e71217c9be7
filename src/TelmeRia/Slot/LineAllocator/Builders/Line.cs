/*
 * Models a straight segment between two polyline points and provides geometry tests for line
 * layout. Collinearity, perpendicular distance and containment all use the 2D cross product. Shift
 * moves the endpoints in place through the Start and End setters. Angle and Length are computed
 * once in the constructor and are not updated when the endpoints later move.
 */
using System;
using Monosyne;
using Monosyne.Polyline;

namespace TelmeRia.Slot.LineAllocator.Builders
{
    internal class Line
    {
        private readonly float _angle;
        private readonly float _length;

        private PolylinePoint _startDataItem;
        private PolylinePoint _endDataItem;

        public Line(PolylinePoint start, PolylinePoint end)
        {
            _startDataItem = start;
            _endDataItem = end;

            // Computed here only; later changes through Start, End or Shift leave Angle and Length
            // at their original values.
            _angle = Vector2D.Angle(ref start.Point, ref end.Point);
            Vector2D.Distance(ref start.Point, ref end.Point, out _length);
        }

        public Vector2D Start { 
            get { return _startDataItem.Point; } 
            set { 
                _startDataItem.Point.X = value.X;
                _startDataItem.Point.Y = value.Y;
            }
        }

        public Vector2D End { 
            get { return _endDataItem.Point; } 
            set { 
                _endDataItem.Point.X = value.X;
                _endDataItem.Point.Y = value.Y;
            }
        }

        public float Angle { get { return _angle; } }

        public float Length { get { return _length; } }

        public bool OverlapWith(Line other, float width)
        {
            // Overlap needs two things: the other segment's start lies closer than width to this
            // segment's infinite line, and some endpoint of one segment lies within the other.
            return DistanceFrom(other.Start) < width && (IsOwned(other.Start) || IsOwned(other.End) || other.IsOwned(Start) || other.IsOwned(End));
        }

        public bool CollinearWith(Line other)
        {
            // The cross product divided by both lengths is the sine of the angle between the two
            // directions. The bound of 0.05 accepts roughly 2.9 degrees either way.
            var productMod = ExteriorProduct(other) / Length / other.Length;
            return productMod < 0.05 && productMod > - 0.05;
        }

        public bool IsOwned(Vector2D point)
        {
            // The point must be collinear with the segment, and the dot product of the vectors
            // from the point to each end must be non-positive. For Start (0,0) and End (10,0),
            // point (4,0) gives 6*-4 = -24, so it is owned. Point (12,0) gives -2*-12 = 24, so it
            // is not.
            return
                CollinearWith(new Line(new PolylinePoint(Start), new PolylinePoint(point))) &&
                (End.X - point.X) * (Start.X - point.X) + (End.Y - point.Y) * (Start.Y - point.Y) <= 0;
        }

        public float DistanceFrom(Vector2D point)
        {
            // Cross product over length gives the perpendicular distance to the infinite line
            // through Start and End. For Start (0,0), End (10,0) and point (3,4), that is 40/10 =
            // 4.
            return Math.Abs(ExteriorProduct(new Line(new PolylinePoint(Start), new PolylinePoint(point)))) / Length;
        }

        /// <summary>
        /// Shift an edge of the polyline with given shift and angle of its inner angles (between neighbours).
        /// </summary>
        /// <param name="startIsExtreme">True if there is no inner angle at lower x</param>
        /// <returns>Extension of the polyline (normalized)</returns>
        public Vector2D Shift(Vector2D shift, float inAngle, float outAngle, bool startIsExtreme, bool endIsExtreme)
        {
            var startMove = shift;
            var endMove = shift;
            // The start displacement is the shift rotated by the incoming angle. An extreme start
            // keeps its X and moves only vertically.
            Vector2D.Rotate(ref startMove, inAngle, out startMove);

            if (startIsExtreme)
            {
                Start = new Vector2D(Start.X, Start.Y + startMove.Y);
            }
            else
            {
                Start = new Vector2D(Start.X + startMove.X, Start.Y + startMove.Y);
            }

            // line intersect
            if (inAngle * outAngle < 0)
            {
                // When the two angles have opposite signs, the end displacement becomes the
                // negated X of the shift with Y dropped, and only then is rotated by outAngle.
                endMove = new Vector2D(-endMove.X, 0);
            }

            Vector2D.Rotate(ref endMove, outAngle, out endMove);

            if (endIsExtreme)
            {
                End = new Vector2D(End.X, End.Y + endMove.Y);
            }
            else
            {
                End = new Vector2D(End.X + endMove.X, End.Y + endMove.Y);
            }

            // Returns the largest absolute X and Y displacement of either end. For start moves
            // (3,-1) and end moves (-2,4), the result is (3,4).
            return new Vector2D(Math.Max(Math.Abs(startMove.X), Math.Abs(endMove.X)), Math.Max(Math.Abs(startMove.Y), Math.Abs(endMove.Y)));
        }

        private float ExteriorProduct(Line other)
        {
            return (End.X - Start.X) * (other.End.Y - other.Start.Y) - (End.Y - Start.Y) * (other.End.X - other.Start.X);
        }
    }
}
