/*
 * Reports whether the denomination feature is active by comparing the bet manager's current
 * feature value with the bet value of the last entry in the start-game denomination list.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot270
{
    public class Slot270DenominationFeatureStateProvider : IDenominationFeatureStateProvider
    {
        private readonly IStartGameResponseProvider _startGameResponseProvider;
        private readonly IBetManagerProvider _betManager;
        
        public Slot270DenominationFeatureStateProvider(
            IBetManagerProvider betManager,
            IStartGameResponseProvider startGameResponseProvider)
        {
            _betManager = betManager;
            _startGameResponseProvider = startGameResponseProvider;
        }

        public bool IsDenominationFeatureActive()
        {
            var denominationFeatureList = _startGameResponseProvider.Response.SpinResponse.GetDenominationFeature();
            // Only the last entry counts. The list must not be empty, because LINQ's Last throws
            // on an empty sequence. The comparison is inclusive, so an equal value counts as
            // active.
            var denominationFeatureValue = _betManager.BetManager.GetBetValue(denominationFeatureList.Last());
            return _betManager.BetManager.FeatureValue >= denominationFeatureValue;
        }
    }
}
