/*
 * Runs the feature step of each free spin. The footer goes busy, and the hunter whose index the
 * current response carries in a progressive value is shown. Free-spin fake reels are then set, and
 * once the reels stop spinning the footer returns to idle. Cancellation is checked after each
 * awaited phase, so a cancelled stage skips the remaining steps.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot272.Battle.Controller;
using TelmeRia.Slot.Slot.Slot272.Config.Battle;
using TelmeRia.Slot.Slot.Slot272.SmartFakeReels;

namespace TelmeRia.Slot.Slot.Slot272.StateMachine.StateControllers
{
    internal class Slot272FreeSpinFeatureController
    {
        private readonly ISlot272BattleConfig _battleConfig;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ISpinStopFooter _spinStopFooter;
        private readonly ISlot272BattleController _battleController;
        private readonly ISlot272SmartFakeReelsController _smartFakeReelsController;

        public Slot272FreeSpinFeatureController(
            ISlot272BattleConfig battleConfig, 
            IResponseProvider<SpinResponse> responseProvider,
            ISpinStopFooter spinStopFooter, 
            ISlot272BattleController battleController,
            ISlot272SmartFakeReelsController smartFakeReelsController)
        {
            _battleConfig = battleConfig;
            _responseProvider = responseProvider;
            _spinStopFooter = spinStopFooter;
            _battleController = battleController;
            _smartFakeReelsController = smartFakeReelsController;
        }

        public async Task ProcessFreeSpinFeatureAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            _spinStopFooter.ToBusyStop();
            
            // The hunter index is the progressive value stored under HunterIndexProgressiveId in
            // the current spin response. BeginFreeSpinsAsync shows hunter 0 before the first spin.
            var hunterId = _responseProvider.Current.GetProgressValue(_battleConfig.HunterIndexProgressiveId);
            await _battleController.ShowHunterAsync(hunterId, token);
            
            token.ThrowIfCancellationRequested();

            _smartFakeReelsController.SetFreeSpinSmartFakeReels();
            await _smartFakeReelsController.WaitSpinningReelsAsync();

            token.ThrowIfCancellationRequested();
            // Unlike the base-game step, idle is restored here unconditionally.
            _spinStopFooter.ToIdleStop();
        }
    }
}
