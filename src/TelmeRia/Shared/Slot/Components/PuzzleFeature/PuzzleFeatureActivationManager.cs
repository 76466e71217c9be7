using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;

namespace TelmeRia.Shared.Slot.Components.PuzzleFeature
{
    /// <summary>
    /// Tells the puzzle feature's status from the chosen bet: below the min collectible bet the
    /// feature is deactivated, from it on it collects at the highest level the bet reaches. The levels'
    /// bets are the denominations of the start game spin; a machine without them does not allow the
    /// feature.
    /// </summary>
    public class PuzzleFeatureActivationManager
    {
        protected readonly GameFeatureManager _gameFeatureManager;
        protected readonly PuzzleFeatureActivationBets _activationBets;

        public PuzzleFeatureActivationManager(GameFeatureManager gameFeatureManager, SpinResponse startGameSpinResult)
        {
            _gameFeatureManager = gameFeatureManager;

            var betIds = startGameSpinResult.GetDenominationFeature();
            _activationBets = betIds.Any() ? new PuzzleFeatureActivationBets(betIds) : null;
        }

        public PuzzleProgressFeatureStatus GetStatus()
        {
            if (_activationBets == null)
            {
                return PuzzleProgressFeatureStatus.NotAllowed;
            }

            var bet = _gameFeatureManager.FeatureValue;
            if (bet >= _gameFeatureManager.GetBetValue(_activationBets.MaxCollectibleBetId))
            {
                return PuzzleProgressFeatureStatus.MaxCollectible;
            }

            if (bet >= _gameFeatureManager.GetBetValue(_activationBets.MoreCollectibleBetId))
            {
                return PuzzleProgressFeatureStatus.MoreCollectible;
            }

            return bet >= _gameFeatureManager.GetBetValue(_activationBets.MinCollectibleBetId)
                ? PuzzleProgressFeatureStatus.MinCollectible
                : PuzzleProgressFeatureStatus.Deactivated;
        }

        /// <summary>
        /// The bet the player is told to play to collect more: the next level's, or the max one's once
        /// every level is reached; 0 when the feature is not allowed.
        /// </summary>
        public double GetMinFeatureActivationBet()
        {
            if (_activationBets == null)
            {
                return 0;
            }

            var betId = GetNextCollectibleLevelBetId();
            return _gameFeatureManager.GetBetValue(betId == -1 ? _activationBets.MaxCollectibleBetId : betId);
        }

        /// <summary>
        /// The bet id of the next level above the chosen bet (min, more, then max), or -1 when the bet
        /// reaches the max level.
        /// </summary>
        protected virtual int GetNextCollectibleLevelBetId()
        {
            var bet = _gameFeatureManager.FeatureValue;
            var levels = new[] { _activationBets.MinCollectibleBetId, _activationBets.MoreCollectibleBetId, _activationBets.MaxCollectibleBetId };

            foreach (var level in levels)
            {
                if (bet < _gameFeatureManager.GetBetValue(level))
                {
                    return level;
                }
            }

            return -1;
        }
    }
}
