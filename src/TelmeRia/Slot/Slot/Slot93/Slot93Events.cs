/*
 * Message types for Slot93: two empty marker classes and StartGameResponseReceived, which carries
 * the StartGameResponse given to its constructor for listeners to read.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot93
{
    internal class Slot93Events
    {
        public class SandFallShow
        {
            
        }

        public class GiantIconShow
        {

        }
        
        public class StartGameResponseReceived
        {
            public StartGameResponse Response { get; }

            public StartGameResponseReceived(StartGameResponse response)
            {
                Response = response;
            }
        }
    }
}
