/*
 * Ends a free-spins round by showing the end popup and then letting the game state machine
 * continue. The popup data is read first. A global loading overlay then stays up while the popup
 * controller is built, started and awaited. After the popup result arrives, the popup-closed and
 * free-spins-ended messages are sent in that order, and the state machine is resumed last.
 */
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using ZALVETIA.Common.UserInterface.Overlay;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Data;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Controllers;
using Slots.Common;
using Slots.Common.Controllers;
using Slots.Common.FreeSpins;
using Slots.Common.Helpers;
using SlotsEvents = TelmeRia.Shared.Slot.Events.SlotEvents;

namespace TelmeRia.Slot.Slot.Slot277.FreeSpins
{
    public class Slot277FreeSpinsEndController : IFreeSpinsEndController 
    {
        private readonly ILoadingOverlayController _overlayManager;
        private readonly IControllerFactory _controllerFactory;
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private readonly IEventAggregator _eventAggregator;
        private readonly Slot277EndFreeSpinDataProvider _endFreeSpinDataProvider;

        public Slot277FreeSpinsEndController(IGameStateMachine<SpinResponse> stateMachine,
                                             IEventAggregator eventAggregator,
                                             ILoadingOverlayController overlayManager,
                                             IControllerFactory controllerFactory,
                                             Slot277EndFreeSpinDataProvider endFreeSpinDataProvider)
        {
            _stateMachine = stateMachine;
            _eventAggregator = eventAggregator;
            _overlayManager = overlayManager;
            _controllerFactory = controllerFactory;
            _endFreeSpinDataProvider = endFreeSpinDataProvider;
        }

        public async Task ShowPopupAsync(CancellationToken token)
        {
            // Read before the overlay goes up; the same data object is passed to the popup
            // controller factory.
            var data = _endFreeSpinDataProvider.GetData();
            // Both using blocks make sure the controller is disposed and the overlay removed, even
            // when the await throws.
            using (_overlayManager.ShowGlobalOverlay())
            {
                using (var controller = await _controllerFactory.CreateEx<Slot277FreeSpinsEndPopupController, EndFreeSpinDto>(data).BuildAsync())
                {
                    controller.Start();
                    // If this await throws, for example because of cancellation, the messages and
                    // Resume below are skipped.
                    await controller.Result.WithCancellation(token);
                }
            }

            _eventAggregator.SendMessage<SlotsEvents.PopupIsClosed>();
            _eventAggregator.SendMessage<Core.EventArgs.FreeSpins.Ended>();
            
            // Runs only after both messages have been sent, so the state machine continues only
            // once the round's end has been announced.
            _stateMachine.Resume();
        }
    }
}
