/*
 * Computes re-spin and jackpot win amounts from the current spin response through the icons data
 * provider. Bets come from Slot287BetProvider. The jackpot uses the super jackpot progressive id
 * when the global progress equals ProgressMaxSize, and the regular jackpot id otherwise.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot287.Config;

namespace TelmeRia.Slot.Slot.Slot287.ReSpins {
    internal class Slot287RespinWinDataProvider {
        private readonly IResponseProvider<SpinResponse> _spinResponse;
        private readonly Slot287IconsDataProvider        _iconsProvider;
        private readonly Slot287RespinsConfig            _respinConfig;
        private readonly Slot287CommonConfig             _commonConfig;
        private readonly Slot287BetProvider              _betProvider;
        private bool IsOnSuperRespins => CurrentProgress == _commonConfig.ProgressMaxSize;
        private int CurrentProgress => _spinResponse.Current.GetProgressValue(_commonConfig.GlobalProgressId);

        public Slot287RespinWinDataProvider(IResponseProvider<SpinResponse> spinResponse,
                                            Slot287IconsDataProvider iconsProvider,
                                            Slot287BetProvider betProvider,
                                            Slot287CommonConfig commonConfig,
                                            Slot287RespinsConfig respinConfig) {
            _iconsProvider = iconsProvider;
            _spinResponse  = spinResponse;
            _commonConfig  = commonConfig;
            _respinConfig  = respinConfig;
            _betProvider   = betProvider;
        }

        public long GetRespinWin() {
            // Uses GetBet, the per-line or average bet, rather than the total bet.
            return _iconsProvider.GetRedPigWin(_spinResponse.Current, _betProvider.GetBet());
        }
        
        public long GetJackpotWin() {
            var progressId = IsOnSuperRespins ? _respinConfig.SuperJackpotProgressiveId : _respinConfig.JackpotProgressiveId;
            // Jackpot wins scale with the total bet, which in super re-spins is the average bet
            // multiplied by the line count.
            return _iconsProvider.GetSuperJackpotWin(_spinResponse.Current, progressId, _betProvider.GetTotalBet());
        }
    }
}
