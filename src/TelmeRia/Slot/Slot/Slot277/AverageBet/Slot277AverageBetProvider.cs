/*
 * Computes the average total bet from the latest spin response: the response's per-line average
 * times the bet manager's line count. It uses the start-game spin response until a current spin
 * response exists, and falls back to the manager's total feature value when the result is zero or
 * negative.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.AverageBet;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;

namespace TelmeRia.Slot.Slot.Slot277.AverageBet
{
    public class Slot277AverageBetProvider : IAverageBetDataProvider
    {
        private readonly IStartGameResponseProvider _startGameResponseProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IBetManagerProvider _betManagerProvider;

        public Slot277AverageBetProvider(IStartGameResponseProvider startGameResponseProvider, IResponseProvider<SpinResponse> responseProvider, IBetManagerProvider betManagerProvider)
        {
            _startGameResponseProvider = startGameResponseProvider;
            _responseProvider = responseProvider;
            _betManagerProvider = betManagerProvider;
        }

        public double GetAverageBet()
        {
            // For example, a per-line average of 0.5 with 20 lines gives 10.
            var averageBet = GetLastResponse().GetAverageBet() * _betManagerProvider.BetManager.LinesCount;

            // A non-positive product, such as a zero average, is replaced by the current total
            // feature value.
            if (averageBet <= 0)
            {
                averageBet = _betManagerProvider.BetManager.TotalFeatureValue;
            }

            return averageBet;
        }

        private SpinResponse GetLastResponse()
        {
            // The start-game response is the default and is used until a current spin response is
            // set.
            var response = _startGameResponseProvider.Response.SpinResponse;

            if (_responseProvider.Current != null)
            {
                response = _responseProvider.Current;
            }

            return response;
        }
    }
}
