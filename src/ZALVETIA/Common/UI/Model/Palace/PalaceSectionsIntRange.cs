/*
 * Models an inclusive integer range of sections with clamping, widening, membership and overlap
 * tests, and value equality. Every constructed range has From no greater than To, and each
 * operation returns a new instance.
 */
using System;
using System.Linq;

namespace ZALVETIA.Common.UI.Model.Palace
{
    public class PalaceSectionsIntRange
    {
        public readonly int From;
        public readonly int To;
        public bool HasValue;

        /// <summary>
        /// Equals compares only From and To, so Empty equals any other 0..0 range even though its
        /// HasValue is false.
        /// </summary>
        public static readonly PalaceSectionsIntRange Empty = new PalaceSectionsIntRange(0, 0){ HasValue = false};

        public PalaceSectionsIntRange(int from, int to)
        {
            ValidateRange(from, to);

            From = from;
            To = to;
            HasValue = true;
        }

        public override string ToString()
        {
            return $"Range: {From}..{To}";
        }

        /// <summary>
        /// Each check reads the original From and To, so each end is clamped on its own; 5..15
        /// fitted to 0..10 becomes 5..10, and 12..15 collapses to 10..10.
        /// </summary>
        public PalaceSectionsIntRange Fit(int min, int max)
        {
            var from = From;
            var to = To;

            if (From < min)
            {
                from = min;
            }

            if (From > max)
            {
                from = max;
            }

            if (To < min)
            {
                to = min;
            }

            if (To > max)
            {
                to = max;
            }

            return new PalaceSectionsIntRange(from, to);
        }

        /// <summary>
        /// Widens both ends by the same delta, so 3..5 widened by 2 becomes 1..7; a delta of -2
        /// crosses the ends and the constructor throws.
        /// </summary>
        public PalaceSectionsIntRange Widen(int delta)
        {
            return Widen(delta, delta);
        }

        public PalaceSectionsIntRange Widen(int dFrom, int dTo)
        {
            return new PalaceSectionsIntRange(From - dFrom, To + dTo);
        }

        public bool IsIn(int value)
        {
            return From <= value && value <= To;
        }

        static void ValidateRange(int from, int to)
        {
            if (from > to)
            {
                throw new ArgumentException($"{from}..{to} is an invalid range");
            }
        }

        /// <summary>
        /// Intersecting unless one range lies wholly before the other; touching ends count, so 1..3
        /// and 3..6 intersect.
        /// </summary>
        public bool IntersectsWith(PalaceSectionsIntRange otherRange)
        {
            return !(From > otherRange.To || To < otherRange.From);
        }

        public override bool Equals(object obj)
        {
            return (obj is PalaceSectionsIntRange other) && other.From == From && other.To == To;
        }

        /// <summary>
        /// Equal ranges give equal sums, matching Equals, though ranges such as 1..4 and 2..3 also
        /// share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return From.GetHashCode() + To.GetHashCode();
        }
    }
}
