/*
 * Defines a swap map and an id list for the elephant feature. By default the map sends id 2 to id
 * 3, and both ids also appear in the list alongside 26 to 29.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot270.Configs
{
    public class Slot270SwapIconsFeatureConfig
    {
        public IReadOnlyDictionary<int, int> ElephantSwapMap { get; set; } = new Dictionary<int, int>
        {
            {2, 3}, // Bad Element
        };
        
        public List<int> ElephantIdsList { get; set; } = new List<int>
        {
            2, // Bad Element
            3, // Good Element
            26, // Elephant 1
            27, // Elephant 2
            28, // Elephant 3
            29 // Elephant 4
        };
    }
}
