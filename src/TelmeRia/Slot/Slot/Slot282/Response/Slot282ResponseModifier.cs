using System.Linq;
using TelmeRia.Shared.Slot.Components.PuzzleFeature;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Core.ReelNetAPI;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot282.Response
{
    public class Slot282ResponseModifier : IResponseModifier<SpinResponse>
    {
        private readonly IStartGameResponseProvider _startGameResponseProvider;
        
        public Slot282ResponseModifier(IStartGameResponseProvider startGameResponseProvider)
        {
            _startGameResponseProvider = startGameResponseProvider;
        }

        /// <summary>
        /// Adds the collectible prize to the win, and when free spins end replaces the win with the
        /// free-spins total.
        /// </summary>
        public void Modify(SpinResponse current, SpinResponse previous)
        {
            // First throws if the response carries no progressive states.
            var progressiveState = current.ProgressiveStates.Cast<ProgressiveState>().First();
            if (progressiveState.checkpoints?.Count > 0)
            {
                // The first checkpoint's average bet becomes the bet value for the prize
                // calculation.
                progressiveState.betValue = progressiveState.checkpoints.First().averageBet;
                // Progress within the current cycle, e.g. 130 with a size of 100 gives 30.
                var progress = progressiveState.currentProgress % progressiveState.progressiveSize;
                var prize = (long)new PuzzleProgressCalculator(_startGameResponseProvider.Response.SpinResponse
                        .ProgressiveStates.Cast<ProgressiveState>().First(x => x.progressiveType == "RANDOM_COLLECTIBLE"))
                    // using the current data, because the previous one has the state from the previous bet level,
                    // but for computing the progress we need the state from the current bet level, in these games all other spin-related data is the same  
                    .GetPuzzleOpeningPrizeValue(progress, progressiveState);
                
                // Negative or zero prizes add nothing.
                current.WinAmount += prize > 0 ? prize : 0;   
            }

            // Runs after the prize step, so on the spin that ends free spins any prize added above
            // is overwritten.
            if (previous?.CurrentFreeSpins > 0 && current.CurrentFreeSpins == 0)
            {
                current.WinAmount = (long)current.FreeSpinsAmount;
            }
        }
    }
}
