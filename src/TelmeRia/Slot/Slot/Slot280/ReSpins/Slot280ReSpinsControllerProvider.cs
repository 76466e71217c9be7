/*
 * Routes each re-spin lifecycle call to the one slot controller that supports the game mode read
 * from the current server spin response.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot280.ReSpins.Controller;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders;
using JetBrains.Annotations;

namespace TelmeRia.Slot.Slot.Slot280.ReSpins {
    [UsedImplicitly]
    internal class Slot280ReSpinsControllerProvider : ISlot280ReSpinsController {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot280ReSpinsModeHolder _reSpinsModeHolder;
        private readonly IReadOnlyList<ISlot280ReSpinsSlotController> _controllers;

        /// <summary>
        /// Resolved again on every access, so each lifecycle call follows the mode of whatever
        /// response is current at that moment, and the same caller can reach different controllers
        /// across calls.
        /// </summary>
        private ISlot280ReSpinsSlotController Controller => GetController();


        public Slot280ReSpinsControllerProvider(
            IResponseProvider<SpinResponse> responseProvider,
            Slot280ReSpinsModeHolder reSpinsModeHolder,
            IList<ISlot280ReSpinsSlotController> controllers) {
            _responseProvider = responseProvider;
            _reSpinsModeHolder = reSpinsModeHolder;
            // Copied into a list, so the order of the injected controllers is kept and decides
            // which one wins when several support the same mode.
            _controllers = controllers.ToList();
        }

        public Task BeginAsync(CancellationToken token) => Controller.BeginAsync(token);
        public Task RecoveryAsync(CancellationToken token) => Controller.RecoveryAsync(token);
        public Task EndAsync(CancellationToken token) => Controller.EndAsync(token);
        public Task PreProcessAsync(CancellationToken token) => Controller.PreProcessAsync(token);
        public Task ProcessAsync(CancellationToken token) => Controller.ProcessAsync(token);
        public Task RetriggerAsync(CancellationToken token) => Controller.RetriggerAsync(token);

        private ISlot280ReSpinsSlotController GetController() {
            var response = _responseProvider.Current;
            var mode = _reSpinsModeHolder.GetModeFromServerResponse(response);
            // First returns the earliest matching controller and throws InvalidOperationException
            // when no controller supports the mode.
            return _controllers.First(x => x.IsModeSupported(mode));
        }
    }
}
