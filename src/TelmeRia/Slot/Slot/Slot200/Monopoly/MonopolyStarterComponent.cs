/*
 * After a spin, reads row 1 of reels 1 and 3 in the view reels and broadcasts the start message
 * only when both cells hold icon id 13.
 */
using TelmeRia.Core;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot200.Monopoly
{
    public class MonopolyStarterComponent : SlotComponent, IRunnerComponent
    {
        private const int HotspotsLineIndex = 1;
        private const int FirstHotspotReelIndex = 1;
        private const int SecondHotspotReelIndex = 3;
        
        public void Run(Awaiter<bool> awaiter)
        {
            var firstHotSpotIcon = CurrentResponse.ViewReels[FirstHotspotReelIndex][HotspotsLineIndex];
            var secondHotSpotIcon = CurrentResponse.ViewReels[SecondHotspotReelIndex][HotspotsLineIndex];
            // Testing the first cell for 13 and then for equality covers both cells, e.g. 13 and 7
            // sends nothing.
            if (firstHotSpotIcon == 13 && firstHotSpotIcon == secondHotSpotIcon)
            {
                MachineEnvironment.EventAggregator.SendMessage<MonopolyStartEvent>();
            }
        }
    }
}
