/*
 * Maps each phase of a spin, free-spin round and bet change to an operation on the sticky icons.
 * Each method asks Slot260ExplosiveFeatureProvider for the icon set it needs, either from the
 * current spin response or, at slot start, from the start-game response. It then passes that set
 * to the explosive-icon or dynamic-icon controller together with the caller's cancellation token.
 * The longer operations put the spin-stop footer into its busy state while they run and return it
 * to idle once they finish.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot260.ExplosiveIcons;

namespace TelmeRia.Slot.Slot.Slot260
{
    public class Slot260StickyIconsController
    {
        private readonly ISpinStopFooter _spinStopFooter;
        private readonly IIconMovementController _movementController;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot260DynamicIconsController _dynamicIconsController;
        private readonly IStartGameResponseProvider _startGameResponseProvider;
        private readonly Slot260ExplosiveFeatureProvider _explosiveFeatureProvider;
        private readonly Slot260ExplosiveIconsController _explosiveIconsController;

        public Slot260StickyIconsController(ISpinStopFooter spinStopFooter,
            IIconMovementController movementController,
            IResponseProvider<SpinResponse> responseProvider,
            Slot260DynamicIconsController dynamicIconsController,
            IStartGameResponseProvider startGameResponseProvider,
            Slot260ExplosiveFeatureProvider explosiveFeatureProvider,
            Slot260ExplosiveIconsController explosiveIconsExplosiveIconsController)
        {
            _spinStopFooter = spinStopFooter;
            _responseProvider = responseProvider;
            _movementController = movementController;
            _dynamicIconsController = dynamicIconsController;
            _explosiveFeatureProvider = explosiveFeatureProvider;
            _startGameResponseProvider = startGameResponseProvider;
            _explosiveIconsController = explosiveIconsExplosiveIconsController;
        }

        public void OnSlotStartedProcess(CancellationToken token)
        {
            // Uses the start-game response, because no spin response has arrived yet when the slot
            // starts. Icons are set to their small form without animation.
            _explosiveIconsController.TurnIconsIntoSmallWithoutAnimProcessAsync(
                _explosiveFeatureProvider.GetExplosiveIcons(_startGameResponseProvider.Response.SpinResponse), token);
        }

        public Task OnSpinProcessAsync(CancellationToken token)
        {
            // Only the icons that are new in this spin are animated into their small form.
            return _explosiveIconsController.TurnIconsIntoSmallProcessAsync(
                _explosiveFeatureProvider.GetNewExplosiveIcons(_responseProvider.Current), token);
        }

        public async Task OnStickIconsProcessAsync(CancellationToken token)
        {
            // The token is checked before the footer is switched to busy, so a cancelled stage
            // leaves the footer unchanged.
            token.ThrowIfCancellationRequested();
            _spinStopFooter.ToBusySpin();
            await _explosiveIconsController.AnticipationProcessAsync(
                _explosiveFeatureProvider.GetNewExplosiveIcons(_responseProvider.Current), token);
            // If cancellation is requested during the anticipation, this check throws and
            // ToIdleSpin is not reached.
            token.ThrowIfCancellationRequested();
            _spinStopFooter.ToIdleSpin();
        }

        public Task CountdownProcess(CancellationToken token)
        {
            // The countdown runs on the old explosive icons, those carried over from earlier
            // spins, not on the ones new in this spin.
            return _explosiveIconsController.CountdownProcess(
                _explosiveFeatureProvider.GetOldExplosiveIcons(_responseProvider.Current), token);
        }

        public async Task OnExplosionProccesAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            _spinStopFooter.ToBusySpin();
            // The dynamic icons in the response are converted to the explosive-icon model, then
            // processed together with both the old and the new explosive icon sets.
            await _dynamicIconsController.DynamicIconsProcessAsync(
                _dynamicIconsController.ConvertToExplosiveIconsModel(
                    _responseProvider.Current.GetDynamicIcons()),
                _explosiveFeatureProvider.GetOldExplosiveIcons(_responseProvider.Current),
                _explosiveFeatureProvider.GetNewExplosiveIcons(_responseProvider.Current), token);
            token.ThrowIfCancellationRequested();
            _spinStopFooter.ToIdleSpin();
        }

        public Task OnFreeSpinEndProcess(CancellationToken token)
        {
            // Unlike OnExplosionProccesAsync, this free-spin variant takes only the new explosive
            // icons and does not touch the footer.
            return _dynamicIconsController.DynamicIconsProcessFreeSpinAsync(
                _dynamicIconsController.ConvertToExplosiveIconsModel(
                    _responseProvider.Current.GetDynamicIcons()),
                _explosiveFeatureProvider.GetNewExplosiveIcons(_responseProvider.Current), token);
        }

        public async Task RecoveryStickyIconsAfterFreeSpins(CancellationToken token)
        {
            // The two sets are restored one after the other: first the old icons from before the
            // free spins, then the new ones. Neither step is animated.
            await _explosiveIconsController.TurnIconsIntoSmallWithoutAnimProcessAsync(
                _explosiveFeatureProvider.GetOldExplosiveIconsBeforeFreeSpins(_responseProvider.Current), token);
            await _explosiveIconsController.TurnIconsIntoSmallWithoutAnimProcessAsync(
                _explosiveFeatureProvider.GetNewExplosiveIconsBeforeFreeSpins(_responseProvider.Current), token);
        }

        public Task SynchronizationProcessAsync(CancellationToken token)
        {
            return _explosiveIconsController.SynchronizationProcessAsync(
                _explosiveFeatureProvider.GetOldExplosiveIcons(_responseProvider.Current), token);
        }

        public async Task OnChangeBetProcessAsync(int previousBetId, int currentBetId, CancellationToken token)
        {
            // The previous bet's icons are removed and the movement controller is cleared before
            // the current bet's icons are shown, so icons from the two bets never appear together.
            _spinStopFooter.ToBusySpin();
            _explosiveIconsController.RemoveIconsForPreviousBet(
                _explosiveFeatureProvider.GetExplosiveIcons(_responseProvider.Current, previousBetId));
            _movementController.RemoveIcons();
            await _explosiveIconsController.ShowIconsForCurrentBetAsync(
                _explosiveFeatureProvider.GetExplosiveIcons(_responseProvider.Current, currentBetId), token);
            token.ThrowIfCancellationRequested();
            _spinStopFooter.ToIdleSpin();
        }

        /// <summary>
        /// Removes only the sticky wild icons held by the dynamic-icon controller.
        /// </summary>
        public void DeleteStickyWildsIcons()
        {
            _dynamicIconsController.DeleteStickyWildsIcons();
        }
        
        /// <summary>
        /// Clears every icon held by the movement controller, which also covers the icons removed
        /// in OnChangeBetProcessAsync.
        /// </summary>
        public void DeleteAllStickyIcons()
        {
            _movementController.RemoveIcons();
        }
    }
}
