using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot199.Models
{
    /// <summary>
    /// Compares overlay icon places by the cell they start at.
    /// </summary>
    public class IconPositionsModelComparer : IEqualityComparer<IconPositionsModel>
    {
        public bool Equals(IconPositionsModel x, IconPositionsModel y)
        {
            return ReferenceEquals(x, y) || x != null && x.Equals(y);
        }

        public int GetHashCode(IconPositionsModel obj)
        {
            return obj.GetHashCode();
        }
    }
}
