/*
 * Keeps cash icon values in step with the bet. The base component gets the sticky and giant cash
 * icon ids joined into one array, the first regular engine index and the animation engine index.
 * UpdateIcons sends the feature bet, or the response's average bet before super re-spins.
 */
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot287.Config;
using Autofac;

namespace TelmeRia.Slot.Slot.Slot287.ReSpins {
    internal class Slot287IconsCashComponent : Slot137IconsCashComponent {
        private readonly IResponseProvider<SpinResponse> _spinResponse;
        private readonly Slot287CommonConfig             _slotConfig;

        public Slot287IconsCashComponent(ICashIconsController controller, 
                                         IResponseProvider<SpinResponse> spinResponse, 
                                         Slot287CommonConfig config,
                                         Slot287IconsConfig iconsConfig) 
        : base(controller, iconsConfig.CashStickyIconsIds.Concat(iconsConfig.GiantCashIconIds).ToArray(), config.RegularEngineIndexes[0], config.AnimEngineIndex) {
            _spinResponse = spinResponse;
            _slotConfig = config;
        }

        /// <summary>
        /// The &amp;&amp; binds first: the condition holds when progress is at max, or when
        /// progress has reached ProgressTop with no re-spins and no free spins left.
        /// </summary>
        private bool IsBeforeSuperReSpins =>
            _spinResponse.Current.GetProgressValue(_slotConfig.GlobalProgressId) == _slotConfig.ProgressMaxSize ||
            _spinResponse.Current.GetProgressValue(_slotConfig.GlobalProgressId) >= _slotConfig.ProgressTop &&
            _spinResponse.Current.ReSpinCount == 0 && _spinResponse.Current.TotalFreeSpins == 0;

        protected override void UpdateIcons() {
            var value = BetManager.FeatureValue;
            if (IsBeforeSuperReSpins) {
                // The cast to long drops any fraction of the average bet.
                value = (long)_spinResponse.Current.GetAverageBet();
            }
            CashIconsController.UpdateBet(value);
        }
    }
}
