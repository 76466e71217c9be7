/*
 * Declares the game's event messages as nested classes. Two carry no data; FreeSpinsModeUpdated
 * carries the next mode's state name, the steps left to reach it, and whether the feature is
 * active.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot205
{
    public class Slot205Events
    {
        public class AnimationOnSpinStarted
        {
        }

        public class FreeSpinsModeUpdated
        {
            
            public int Count { get; }
            
            public string Mode { get; }
            
            public bool IsActive { get;  }

            public FreeSpinsModeUpdated(string mode, int count, bool active)
            {
                this.Mode = mode;
                this.Count = count;
                this.IsActive = active;
            }
        }
        
        public class LongSpinRequested
        {
        }
    }
}
