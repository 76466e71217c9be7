/*
 * Chooses which fake reel strips the slot shows, reading the current and previous spin responses
 * from a shared response provider. GetFakeReels checks two named conditions in a fixed order: the
 * dynamic-reels condition comes first, then the free-spins condition, and the regular config is
 * the fallback. Each branch takes a reel list from one of two configs and passes it through
 * Transpose before returning it.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Slot.Slot277.FreeSpins;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.FakeReels;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.FreeSpins;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.Regular;

namespace TelmeRia.Slot.Slot.Slot277.FakeReels
{
    public class Slot277FakeReelsProvider : IFakeReelsProvider
    {
        private readonly Slot277FreeSpinsConfig _freeSpinConfig;
        private readonly Slot277RegularConfig _regularConfig;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ICondition _isDynamicFakeReels;
        private readonly IResponseCondition<SpinResponse> _isCurrentlyFreeSpins;
        
        private SpinResponse CurrentResponse => _responseProvider.Current;
        private SpinResponse PreviousResponse => _responseProvider.Previous;
        
        public Slot277FakeReelsProvider(Slot277FreeSpinsConfig freeSpinConfig, Slot277RegularConfig regularConfig,IResponseProvider<SpinResponse> responseProvider, IConditionProvider conditionProvider)
        {
            _freeSpinConfig = freeSpinConfig;
            _regularConfig = regularConfig;
            _responseProvider = responseProvider;
            _isDynamicFakeReels = conditionProvider.GetCondition<ICondition>("IsDynamicFakeReels");
            _isCurrentlyFreeSpins = conditionProvider.GetCondition<IResponseCondition<SpinResponse>>("IsCurrentlyFreeSpins");
        }
        
        /// <summary>
        /// The dynamic check runs first, so when both conditions hold the dynamic path is used,
        /// even during free spins.
        /// </summary>
        public List<List<int>> GetFakeReels()
        {
            if (_isDynamicFakeReels.IsSatisfied())
                return GetCurrentDynamicFakeReels();
            
            if (_isCurrentlyFreeSpins.IsSatisfied(CurrentResponse, PreviousResponse))
                return GetFreeSpinTypeFakeReels();

            return GetRegularFakeReels();
        }

        /// <summary>
        /// First throws InvalidOperationException if no configured free-spin type matches the
        /// response's freeSpinModeId, so every mode id the server sends must exist in
        /// FreeSpinsTypes.
        /// </summary>
        private List<List<int>> GetFreeSpinTypeFakeReels()
        {
            int freeSpinModeId = CurrentResponse.freeSpinModeId;

            return _freeSpinConfig.FreeSpinsTypes
                .First(i => i.FreeSpinsType == freeSpinModeId)
                .FakeReels.Transpose();
        }

        private List<List<int>> GetRegularFakeReels()
        {
            return _regularConfig.FakeReels.Transpose();
        }

        private List<List<int>> GetCurrentDynamicFakeReels()
        {
            // Only the first total-bet multiplier feature is used; its multiplier picks the
            // wild-pack entry with an equal WildsCount, e.g. a multiplier of 3 selects the entry
            // whose WildsCount is 3.
            var featureBetMultiplierMessage = _responseProvider.Current.GetTotalBetMultiplierFeature().FirstOrDefault();
            if (featureBetMultiplierMessage != null)
            {
                // First throws if no wild pack has a matching WildsCount.
                return _freeSpinConfig.WildPackFakeReels.First(f => f.WildsCount == featureBetMultiplierMessage.multiplier).FakeReels.Transpose();
            }

            // Without a multiplier feature in the response, the reels of the current free-spin
            // mode are used instead.
            return GetFreeSpinTypeFakeReels();
        }
    }
}
