/*
 * Creates a PuzzleFeatureActivationManager from the game feature manager and the start-game spin
 * response.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;

namespace TelmeRia.Shared.Slot.Components.PuzzleFeature
{
    public interface IPuzzleFeatureActivationFactory
    {
        PuzzleFeatureActivationManager Create(GameFeatureManager gameFeatureManager, SpinResponse startGameSpinResult);
    }
}
