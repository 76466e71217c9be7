using System.Collections.Generic;
using Monosyne;
using Monosyne.Polyline;

namespace TelmeRia.Core.Lines
{
	/// <summary>
	/// Hides the parts of one outline that fall inside another by making those segments
	/// transparent, adding points where the two cross.
	/// </summary>
	public class PolylineExcluder
	{
		private PointerComparer comparer = new PointerComparer();

		public PolylinePoints Exclude(PolylinePoints origFirstLineData, PolylinePoints secondLineData)
		{
			// Changes go into a copy, leaving the caller's data unchanged once the point list is
			// replaced.
			var currentFirstLineData = new PolylinePoints((PolylinePoint[])origFirstLineData.Points.Clone());
			// Visible segments after a cut take the colour of the first point.
			var endColor = currentFirstLineData.Points[0].Color;

			// Counts crossings so far; an odd count means the line is inside the other shape, so
			// it starts at 1 when the first point is inside.
			int result = 0;
			var reelBounding = BoundingRect(secondLineData);
			// single point of symbol shouldnt be in the bound of outside symbol
			if (InBounding(currentFirstLineData.Points[0].Point, reelBounding))
			{
				currentFirstLineData.Points[0].Color = Color.Transparent;
				result = 1;
			}

			// single point of symbol should be excluded from bounding if its and last point in the band
			if (InBounding(currentFirstLineData.Points[currentFirstLineData.Points.Length - 1].Point, reelBounding))
			{
				// Colour of the last segment comes from the second-last point, so that point is
				// hidden when the end lies inside.
				currentFirstLineData.Points[currentFirstLineData.Points.Length - 2].Color = Color.Transparent;
			}

			// Stops a point that lies on two segments from being counted twice.
			var cross = new HashSet<Vector2D>(new PointerQualityComparer());
			var crossFlags = new Dictionary<Vector2D, bool>(new PointerQualityComparer());

			for (int i = 0; i < currentFirstLineData.Points.Length - 1; i++)
			{
				var list = new List<Vector2D>();

				// skip alternative lines cuz its transparent
				for (int j = 0; j < secondLineData.Points.Length - 1; j++)
				{
					Vector2D outP;

					if (!currentFirstLineData.Points[i].Color.Equals(Color.Transparent) &&
						Intersection(currentFirstLineData.Points[i].Point, currentFirstLineData.Points[i + 1].Point,
							secondLineData.Points[j].Point, secondLineData.Points[j + 1].Point, out outP) &&
						cross.Add(outP))
					{
						list.Add(outP);
						// Records whether the crossed segment is vertical so the extra point can
						// be mirrored across it.
						crossFlags.Add(outP, secondLineData.Points[j].Point.X == secondLineData.Points[j + 1].Point.X);
					}
				}

				// Crossings along one segment are ordered by X and then Y, and reversed for a
				// right-to-left or bottom-to-top segment, so they follow travel order.
				list.Sort(comparer);
				if (comparer.Compare(currentFirstLineData.Points[i].Point, currentFirstLineData.Points[i + 1].Point) > 0)
				{
					list.Reverse();
				}

				// Inserting points moves i forward, so the outer loop steps past the added points.
				var resList = new List<PolylinePoint>(currentFirstLineData.Points);
				for (int d = 0; d < list.Count; d++)
				{
					result++;
					// An even count means the line leaves the shape here, so the segment up to
					// this point is hidden and visible drawing starts again.
					if (result % 2 == 0)
					{
						var temp = resList[i];
						temp.Color = Color.Transparent;
						resList[i] = temp;

						// symbols should be cutted by lap of band instead of part of band
						if (crossFlags.TryGetValue(list[d], out var isVertical))
						{
							if (isVertical)
							{
								// Mirrors the neighbour point across the crossing so the cut lines
								// up with the border; crossing X 10 and point X 14 give X 6.
								resList.Insert(++i, new PolylinePoint(new Vector2D(2 * list[d].X - resList[i].Point.X, resList[i].Point.Y), Color.Transparent));
							}
							else
							{
								resList.Insert(++i, new PolylinePoint(new Vector2D(resList[i].Point.X, 2 * list[d].Y - resList[i].Point.Y), Color.Transparent));
							}
						}

						resList.Insert(++i, new PolylinePoint(list[d], endColor));
					}
					else
					{
						resList.Insert(++i, new PolylinePoint(list[d], Color.Transparent));

						if (crossFlags.TryGetValue(list[d], out var isVertical))
						{
							if (isVertical)
							{
								resList.Insert(++i, new PolylinePoint(new Vector2D(2 * list[d].X - resList[i - 2].Point.X, resList[i - 2].Point.Y), Color.Transparent));
							}
							else
							{
								resList.Insert(++i, new PolylinePoint(new Vector2D(resList[i - 2].Point.X, 2 * list[d].Y - resList[i - 2].Point.Y), Color.Transparent));
							}
						}
					}
				}

				// The next segment is read from the updated list, taking the inserted points into
				// account.
				currentFirstLineData = new PolylinePoints(resList.ToArray());
			}

			return currentFirstLineData;
		}

		/// <summary>
		/// Determines whether two line segments intersect. If one is found 
		/// true is returned and intersection Point is passed back.
		/// </summary>
		/// <param name="startA"> First point of first line </param>
		/// <param name="endA"> Second point of first line </param>
		/// <param name="startB"> First point of second line </param>
		/// <param name="endB"> Second point of second line </param>
		/// <param name="intersec"> Out intersection Point if exists </param>
		/// <returns> Returns true if intersection found </returns>
		public bool Intersection(Vector2D startA, Vector2D endA,
			Vector2D startB, Vector2D endB, out Vector2D intersec)
		{
			// A zero denominator means parallel segments; the division then gives infinity or NaN
			// and the range test fails, so false is returned.
			float denom = ((startA.X - endA.X) * (endB.Y - startB.Y)) - ((startA.Y - endA.Y) * (endB.X - startB.X));

			float numerA = ((startA.X - startB.X) * (endB.Y - startB.Y)) - ((startA.Y - startB.Y) * (endB.X - startB.X));

			float numerB = ((startA.X - endA.X) * (startA.Y - startB.Y)) - ((startA.Y - endA.Y) * (startA.X - startB.X));

			float maybeUa = numerA / denom;
			float maybeUb = numerB / denom;

			Vector2D mabyIntersect = default(Vector2D);
			mabyIntersect.X = startA.X + maybeUa * (endA.X - startA.X);
			mabyIntersect.Y = startA.Y + maybeUa * (endA.Y - startA.Y);

			//Is intersection point is on corresponding line segments?
			if (maybeUa >= 0 && maybeUa <= 1 && maybeUb >= 0 && maybeUb <= 1)
			{
				intersec = mabyIntersect;
				return true;
			}

			intersec = default(Vector2D);
			return false;
		}

		public static RectangleF BoundingRect(PolylinePoints lineData)
		{
			float xR, xL, yU, yD;
			xR = xL = lineData.Points[0].Point.X;
			yU = yD = lineData.Points[0].Point.Y;

			int count = lineData.Points.Length;
			// Starting at index 0 compares the first point with itself, which does no harm.
			for (int i = 0; i < count; i++)
			{
				if (lineData.Points[i].Point.X > xR)
				{
					xR = lineData.Points[i].Point.X;
				}

				if (lineData.Points[i].Point.X < xL)
				{
					xL = lineData.Points[i].Point.X;
				}

				if (lineData.Points[i].Point.Y > yU)
				{
					yU = lineData.Points[i].Point.Y;
				}

				if (lineData.Points[i].Point.Y < yD)
				{
					yD = lineData.Points[i].Point.Y;
				}
			}

			// Width and height are never negative, because the loop only widens the bounds.
			return new RectangleF(xL, yD, xR - xL, yU - yD);
		}

		public static bool InBounding(Vector2D point, RectangleF bounding)
		{
			// Strict comparisons, so a point on the border is counted as outside.
			return point.X > bounding.X && point.X < bounding.X + bounding.Width &&
			       point.Y > bounding.Y && point.Y < bounding.Y + bounding.Height;
		}

		internal class PointerComparer : IComparer<Vector2D>
		{
			public int Compare(Vector2D one, Vector2D another)
			{
				if (one.X != another.X)
				{
					return one.X.CompareTo(another.X);
				}
				return one.Y.CompareTo(another.Y);
			}
		}

		internal class PointerQualityComparer : IEqualityComparer<Vector2D>
		{
			public bool Equals(Vector2D one, Vector2D another)
			{
				return one.Equals(another);
			}

			public int GetHashCode(Vector2D point)
			{
				// XOR of the parts gives the same hash for mirrored points such as (1,2) and
				// (2,1); Equals still tells them apart.
				return point.X.GetHashCode() ^ point.Y.GetHashCode();
			}
		}
	}
}
