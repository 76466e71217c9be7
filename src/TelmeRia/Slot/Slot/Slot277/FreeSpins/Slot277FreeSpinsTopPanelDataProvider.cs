/*
 * Gathers values for the free-spins top panel from the current and previous spin responses, with
 * config or bet-manager fallbacks. The panel state and the default multiplier come from the
 * FreeSpinsTypes entry that matches the response's freeSpinModeId. The counters and the bet come
 * from the response's total-bet-multiplier features when they are present.
 */
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.FreeSpins;
using Slots.Common.API.Model.Machine;
using Slots.Common.API.Model.Machine.Features;

namespace TelmeRia.Slot.Slot.Slot277.FreeSpins
{
    public class Slot277FreeSpinsTopPanelDataProvider
    {
        private const int EmptyCounterValue = 0;
        
        private readonly Slot277FreeSpinsConfig _freeSpinsConfig;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IBetManagerProvider _betManagerProvider;

        public Slot277FreeSpinsTopPanelDataProvider(Slot277FreeSpinsConfig freeSpinsConfig,
            IResponseProvider<SpinResponse> responseProvider,
            IBetManagerProvider betManagerProvider)
        {
            _freeSpinsConfig = freeSpinsConfig;
            _responseProvider = responseProvider;
            _betManagerProvider = betManagerProvider;
        }

        public string GetTopPanelState()
        {
            var freeSpinsTypeId = _responseProvider.Current.freeSpinModeId;
            // First throws InvalidOperationException when the response's mode id is not
            // configured.
            return _freeSpinsConfig.FreeSpinsTypes.First(t => t.FreeSpinsType == freeSpinsTypeId).TopPanelState;
        }

        public int GetFreeSpinsCounter()
        {
            // For example, 10 total and 3 current give 7. With 10 and 10 the result is 0, and any
            // result of 0 or below shows DefaultFreeSpinCounterValue instead.
            var freeSpinCount = _responseProvider.Current.TotalFreeSpins - _responseProvider.Current.CurrentFreeSpins;
            return freeSpinCount > EmptyCounterValue ? freeSpinCount : _freeSpinsConfig.DefaultFreeSpinCounterValue;
        }

        public int GetFreeSpinsWildsCounter()
        {
            var totalBet = GetTotalBetMessage();
            // Uses the multiplier of the first total-bet-multiplier feature; with no such feature,
            // DefaultWildsCounterValue is used.
            return totalBet?.multiplier ?? _freeSpinsConfig.DefaultWildsCounterValue;
        }
        public int GetFreeSpinsWildsPreviousCounter()
        {
            // Reads the previous response instead. A missing previous response or feature gives 0,
            // not the config default.
            var totalBet = _responseProvider.Previous?.GetTotalBetMultiplierFeature().FirstOrDefault();
            return totalBet?.multiplier ?? EmptyCounterValue;
        }

        public long GetWinAmount()
        {
            return _responseProvider.Current.WinAmount;
        }

        public long GetFeatureBetValue()
        {
            var totalBet = GetTotalBetMessage();
            // The feature's totalBet is cast to a nullable long so that a missing feature falls
            // through to the bet manager's TotalFeatureValue.
            return (long?)totalBet?.totalBet ?? _betManagerProvider.BetManager.TotalFeatureValue;
        }

        public double GetMultiplier()
        {
            var multiplier = _responseProvider.Current.GetMultiplierFeature().FirstOrDefault();
            // Only when the response has no multiplier feature does it use the default multiplier
            // of the current mode.
            return multiplier?.MultiplierValue ?? GetDefaultMultiplier();
        }

        private TotalBetMultiplierItem GetTotalBetMessage()
        {
            return _responseProvider.Current.GetTotalBetMultiplierFeature().FirstOrDefault();
        }

        private double GetDefaultMultiplier()
        {
            // Matches by the current response's mode id; First throws when that id has no
            // configured type.
            return _freeSpinsConfig.FreeSpinsTypes
                .First(i => i.FreeSpinsType == _responseProvider.Current.freeSpinModeId)
                .DefaultFreeSpinsMultiplier;
        }
    }
}
