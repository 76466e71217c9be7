/*
 * Each Create call builds a new PuzzleFeatureActivationManager from the given feature manager and
 * start-game spin response, passed on unchanged and never cached.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;

namespace TelmeRia.Shared.Slot.Components.PuzzleFeature
{
    /// <summary>
    /// Builds the default puzzle feature manager.
    /// </summary>
    public class PuzzleFeatureActivationFactory : IPuzzleFeatureActivationFactory
    {
        public PuzzleFeatureActivationManager Create(GameFeatureManager gameFeatureManager, SpinResponse startGameSpinResult)
        {
            return new PuzzleFeatureActivationManager(gameFeatureManager, startGameSpinResult);
        }
    }
}
