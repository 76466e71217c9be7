/*
 * Equality comparer for Slot280AdditionalIcons that compares file name and icon ids only, so
 * IsAnimated plays no part in matching.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot280.IconModel
{
    internal class Slot280AdditionalIconsComparer : IEqualityComparer<Slot280AdditionalIcons>
    {
        public bool Equals(Slot280AdditionalIcons x, Slot280AdditionalIcons y)
        {
            // Counts must match and every distinct id of x must appear in y, so the order of ids
            // is ignored.
            return x.FileName == y.FileName &&
                x.IconIds.Count == y.IconIds.Count &&
                !x.IconIds.Except(y.IconIds).Any();
        }

        public int GetHashCode(Slot280AdditionalIcons obj)
        {
            int hash = 1;
            foreach (int item in obj.IconIds)
            {
                // Compound assignment parses as hash = hash * ((hash * 397) ^ item) and wraps on
                // overflow; for ids [5], 397 ^ 5 = 392, so the hash is 392.
                hash *= hash * 397 ^ item;
            }
            return hash;
        }
    }
}
