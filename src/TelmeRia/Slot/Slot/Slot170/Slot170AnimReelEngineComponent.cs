/*
 * Drives a separate animation reel engine that shows only the winning icons of the current spin,
 * with every other cell set to 0. It also copies the current view back onto the main engine when a
 * respin sequence ends. Both decisions read the current and previous responses stored on the Stop
 * state.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot137;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot170
{
    internal class Slot170AnimReelEngineComponent : Slot137AnimReelEngineComponent
    {
        public Slot170AnimReelEngineComponent(int animEngineIndex)
            : base(animEngineIndex, 0)
        { }


        public override void Run(Awaiter<bool> awaiter)
        {
            var currentResponse = GameStateMachine.Stop.CurrentResponse;
            var previousResponse = GameStateMachine.Stop.PreviousResponse;
            if (IsAvailable)
            {
                // Collects the flat cell positions named by all win lines; a position shared by
                // several lines appears once.
                var winIcons = currentResponse.WinLines.SelectMany(i => i.IconsIndexes).Distinct().ToArray();
                var resultReels = currentResponse.ViewReels.Select((r, indexReel) => r.Select((l, indexLine) => 
                {
                    return winIcons.Contains(MachineEnvironment.ReelConfig.ReelCount * indexLine + indexReel) 
                        ? l 
                        : 0;
                })
                .ToList());
                SetViewReels(ReelEngines[AnimEngineIndex], resultReels.ToList());

                SetActiveAnimEngine(true);
            }


            // This runs whether or not IsAvailable holds. It fires only on the spin where the
            // respin count drops from above zero to zero, and puts the final view on the main
            // engine at index 0.
            if (previousResponse.ReSpinCount > 0 &&
                currentResponse.ReSpinCount == 0)
            {
                SetViewReels(ReelEngines[0], currentResponse.ViewReels);
            }
        }

        protected override bool IsAvailable
        {
            get
            {
                var currentResponse = GameStateMachine.Stop.CurrentResponse;
                var previousResponse = GameStateMachine.Stop.PreviousResponse;
                // A null response or null WinLines gives false. A scatter result is always
                // available. Otherwise a win line with LineIndex above 0 is needed, no current
                // free spins, and a previous CurrentFreeSpins other than 1.
                return currentResponse?.WinLines != null
                    && (currentResponse.IsScatter
                         || (currentResponse.WinLines.Any(line => line.LineIndex > 0)
                             && currentResponse.CurrentFreeSpins == 0
                             && previousResponse.CurrentFreeSpins != 1)
                         );
            }
        }
    }
}
