/*
 * Scatter icon ids are the keys, each mapped to the icon it is set to when sticky overlays are
 * removed. EmptyIcon blanks a reel cell.
 */
using System.Collections.Generic;


namespace TelmeRia.Slot.Slot.Slot285.Sticky
{
    public class Slot285ScatterConfig
    {
        public int EmptyIcon => 0;

        public IDictionary<int, int> ScatterIconMap = new Dictionary<int, int>
        {
            [1] = 19,
            [19] = 20,
            [20] = 21,
            [21] = 22
        };
    }
}
