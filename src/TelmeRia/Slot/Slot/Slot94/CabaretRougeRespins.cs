/*
 * Respin message types: three empty markers and Restored, which carries the nested integer
 * view-reel lists given to its constructor.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot94
{
    public class CabaretRougeRespins
    {
        public class Start { }

        public class End { }

        public class Skip { }
        
        public class Restored
        {
            public List<List<int>> ViewReels { get; }

            public Restored(List<List<int>> viewReels)
            {
                ViewReels = viewReels;
            }
        }
    }
}
