using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot262
{
    /// <summary>
    /// An icon's pays, which the start of the game brings: the first is the price of a cash icon.
    /// </summary>
    public class Slot262IconInfoItem
    {
        public int Id { get; set; }

        public IList<double> Pays { get; set; } = new List<double>();
    }
}
