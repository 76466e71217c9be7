/*
 * Picks the bet that re-spin wins are based on. While the global progress value equals
 * ProgressMaxSize (the super re-spins state), the average bet from the current spin response is
 * used. Otherwise the bet manager's feature values are used. The total bet in that state is the
 * average bet multiplied by the response's line count.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Slot.Slot287.Config;

namespace TelmeRia.Slot.Slot.Slot287.ReSpins {
    internal class Slot287BetProvider {
        private bool IsOnSuperRespins =>
            _spinResponse.Current.GetProgressValue(_config.GlobalProgressId) == _config.ProgressMaxSize;

        private readonly IResponseProvider<SpinResponse> _spinResponse;
        private readonly IBetManagerProvider             _betProvider;
        private readonly Slot287CommonConfig             _config;

        public Slot287BetProvider(IResponseProvider<SpinResponse> spinResponse, IBetManagerProvider betProvider,
            Slot287CommonConfig config) {
            _spinResponse = spinResponse;
            _betProvider  = betProvider;
            _config       = config;
        }

        public double GetBet() {
            if (IsOnSuperRespins) {
                return _spinResponse.Current.GetAverageBet();
            }

            return _betProvider.BetManager.FeatureValue;
        }
        
        public double GetTotalBet() {
            if (IsOnSuperRespins) {
                return _spinResponse.Current.GetAverageBet() * _spinResponse.Current.LinesCount;
            }
            return _betProvider.BetManager.TotalFeatureValue;
        }

        /// <summary>
        /// Unlike GetTotalBet, this skips the progress check and always derives the total from the
        /// response.
        /// </summary>
        public double GetAverageTotalBet() {
            return _spinResponse.Current.GetAverageBet() * _spinResponse.Current.LinesCount;
        }
    }
}
