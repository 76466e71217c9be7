/*
 * Shows the panel for the iteration's multiplier when icons were removed, and waits for the show
 * to complete.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Scene;

namespace TelmeRia.Slot.Slot.Slot245.FallenIcons.IterationProcessors
{
    public class Slot245ShowFallenIconsPanelProcessor : Slot245FallenIconsPanelProcessor
    {
        public Slot245ShowFallenIconsPanelProcessor(ISlotSceneProvider sceneProvider) : base(sceneProvider)
        {
        }

        protected override Task ProcessAsync(int multiplier, CancellationToken token)
        {
            return ShowPanelAsync(multiplier, token);
        }
    }
}
