/*
 * Supplies the puzzle feature with a Slot185 activation manager, and that manager picks the next
 * collectible level bet by comparing the current feature value with two bet values in turn. The
 * factory only builds the manager. The manager works on `_gameFeatureManager` and
 * `_activationBets`, which it inherits from its base class.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Components.PuzzleFeature;

namespace TelmeRia.Slot.Slot.Slot185.Progress
{
    public class Slot185FeatureActivationFactory: IPuzzleFeatureActivationFactory
    {
        public PuzzleFeatureActivationManager Create(GameFeatureManager gameFeatureManager, SpinResponse startGameSpinResult)
        {
            return new Slot185FeatureActivationManager(gameFeatureManager, startGameSpinResult);
        }
    }
    
    public class Slot185FeatureActivationManager : PuzzleFeatureActivationManager
    {
        public Slot185FeatureActivationManager(GameFeatureManager gameFeatureManager, SpinResponse startGameSpinResult): base(gameFeatureManager, startGameSpinResult)
        {
        }

        /// <summary>
        /// Returns the first of the two bets whose value is still above FeatureValue, checking the
        /// "more" bet before the "max" bet. Equal values fall through because the test is strict.
        /// Example: bet values 100 and 500 with FeatureValue 300 give MaxCollectibleBetId;
        /// FeatureValue 500 gives -1.
        /// </summary>
        protected override int GetNextCollectibleLevelBetId()
        {
            int levelBetId = -1;
            if (_gameFeatureManager.FeatureValue < _gameFeatureManager.GetBetValue(_activationBets.MoreCollectibleBetId))
            {
                levelBetId = _activationBets.MoreCollectibleBetId;
            }
            else if (_gameFeatureManager.FeatureValue < _gameFeatureManager.GetBetValue(_activationBets.MaxCollectibleBetId))
            {
                levelBetId = _activationBets.MaxCollectibleBetId;
            }

            return levelBetId;
        }
    }
}
