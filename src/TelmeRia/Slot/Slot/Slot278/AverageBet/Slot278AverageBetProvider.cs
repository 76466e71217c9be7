using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.AverageBet;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;

namespace TelmeRia.Slot.Slot.Slot278.AverageBet
{
    /// <summary>
    /// The average bet of a line as the last response gives it; Slot277AverageBetProvider is the
    /// same bet over all the lines (the module's AverageTotalBetProvider).
    /// </summary>
    public class Slot278AverageBetProvider : IAverageBetDataProvider
    {
        private readonly IStartGameResponseProvider _startGameResponseProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IBetManagerProvider _betManagerProvider;

        public Slot278AverageBetProvider(IStartGameResponseProvider startGameResponseProvider, IResponseProvider<SpinResponse> responseProvider, IBetManagerProvider betManagerProvider)
        {
            _startGameResponseProvider = startGameResponseProvider;
            _responseProvider = responseProvider;
            _betManagerProvider = betManagerProvider;
        }

        /// <summary>
        /// Before any average is known, the current bet of a line.
        /// </summary>
        public double GetAverageBet()
        {
            var response = _responseProvider.Current ?? _startGameResponseProvider.Response.SpinResponse;
            var averageBet = response.GetAverageBet();

            return averageBet > 0 ? averageBet : _betManagerProvider.BetManager.FeatureValue;
        }
    }
}
