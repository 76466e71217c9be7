using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;

namespace TelmeRia.Slot.Slot.Slot268.Jackpot.Denomination
{
    /// <summary>
    /// The denomination bet is the last bet id of the start game's denomination feature; its value
    /// is that bet's value in the bet manager.
    /// </summary>
    public class Slot268DenominationDataProvider : IDenominationDataProvider
    {
        private readonly IStartGameResponseProvider _startGameResponseProvider;
        private readonly IBetManagerProvider _betManagerProvider;

        public Slot268DenominationDataProvider(IStartGameResponseProvider startGameResponseProvider, IBetManagerProvider betManagerProvider)
        {
            _startGameResponseProvider = startGameResponseProvider;
            _betManagerProvider = betManagerProvider;
        }

        public int GetDenominationBetId()
        {
            return _startGameResponseProvider.Response.SpinResponse.GetDenominationFeature().Last();
        }

        public long GetDenominationBetValue()
        {
            return _betManagerProvider.BetManager.GetBetValue(GetDenominationBetId());
        }
    }
}
