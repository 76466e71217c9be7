/*
 * Identifies an icon cell by reel, line and drawable index, and adds a flag for whether it
 * animates. Equality and hashing use only the three coordinates and ignore IsAnimated.
 */
using Monosyne;

namespace TelmeRia.Core.BaseGame
{
    public class IconIndex
    {
        public int Line;
        public int Reel;
        public int DrawableIndex;
        public bool IsAnimated;

        protected bool Equals(IconIndex other)
        {
            return Line == other.Line && Reel == other.Reel && DrawableIndex == other.DrawableIndex;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // With Line=1, Reel=2 and DrawableIndex=3, the hash is 397^2=399, then
                // 399*397=158403, and 158403^3=158400.
                var hashCode = Line;
                hashCode = (hashCode * 397) ^ Reel;
                hashCode = (hashCode * 397) ^ DrawableIndex;
                return hashCode;
            }
        }

        /// <summary>
        /// Reel comes before line here, which is the reverse of the field order.
        /// </summary>
        public IconIndex(int reel, int line, int drawIndex, bool isAnimated = true)
        {
            Reel = reel;
            Line = line;
            DrawableIndex = drawIndex;
            IsAnimated = isAnimated;
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check means an instance of a subclass never equals a plain IconIndex.
            if (obj.GetType() != GetType()) return false;
            return Equals((IconIndex) obj);
        }

        public Point AsPoint()
        {
            return new Point(Reel, Line);
        }
    }
}
