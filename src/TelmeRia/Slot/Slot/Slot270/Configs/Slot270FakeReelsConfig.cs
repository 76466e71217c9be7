/*
 * Holds free-spin reel layouts, each a list of integer lists, keyed by an integer. The dictionary
 * is empty by default.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot270.Configs
{
    public class Slot270FakeReelsConfig
    {
        public Dictionary<int, List<List<int>>> FakeFreeSpinReels { get; set; } = new Dictionary<int, List<List<int>>>();
    }
}
