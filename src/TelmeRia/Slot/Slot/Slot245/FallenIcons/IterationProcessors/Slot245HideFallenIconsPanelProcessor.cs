/*
 * Hides the panel for the iteration's multiplier when icons were removed, returning without
 * waiting for the hide animation.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Scene;

namespace TelmeRia.Slot.Slot.Slot245.FallenIcons.IterationProcessors
{
    public class Slot245HideFallenIconsPanelProcessor : Slot245FallenIconsPanelProcessor
    {
        public Slot245HideFallenIconsPanelProcessor(ISlotSceneProvider sceneProvider) : base(sceneProvider)
        {
        }

        protected override Task ProcessAsync(int multiplier, CancellationToken token)
        {
            return HidePanelAsync(multiplier, token);
        }
    }
}
