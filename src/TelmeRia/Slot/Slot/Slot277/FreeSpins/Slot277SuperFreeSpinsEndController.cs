/*
 * Shows the end-of-free-spins popup and then hands control back to the game. It reads the end
 * data, then builds and runs a popup controller under an invisible global overlay. Once the popup
 * result completes, it sends the closing and end messages and resumes the game state machine.
 */
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UserInterface.Overlay;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Data;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Controllers;
using Core.Utils;
using Slots.Common.Helpers;
using Slots.Common;
using Slots.Common.Controllers;

namespace TelmeRia.Slot.Slot.Slot277.FreeSpins
{
    public class Slot277SuperFreeSpinsEndController : IFreeSpinsEndController
    {
        private readonly ILoadingOverlayController _overlayManager;
        private readonly IControllerFactory _controllerFactory;
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private readonly IEventAggregator _eventAggregator;
        private readonly Slot277EndFreeSpinDataProvider _endFreeSpinDataProvider;

        public Slot277SuperFreeSpinsEndController(IGameStateMachine<SpinResponse> stateMachine,
            IEventAggregator eventAggregator,
            ILoadingOverlayController overlayManager, IControllerFactory controllerFactory, Slot277EndFreeSpinDataProvider endFreeSpinDataProvider)
        {
            _stateMachine = stateMachine;
            _eventAggregator = eventAggregator;
            _overlayManager = overlayManager;
            _controllerFactory = controllerFactory;
            _endFreeSpinDataProvider = endFreeSpinDataProvider;
        }

        public async Task ShowPopupAsync(CancellationToken token)
        {
            // Read once so the same dto feeds both the popup and the End message.
            var dto = _endFreeSpinDataProvider.GetData();
            
            // The controller and the overlay are disposed when the block exits, including when the
            // wait ends with an exception.
            using(_overlayManager.ShowGlobalOverlay(overlaySettings: OverlaySettings.InvisibleOverlay))
            using (var controller = await _controllerFactory.CreateEx<FreeSpinsEndPopupController, EndFreeSpinDto>(dto).BuildAsync())
            {
                controller.Start();
                // If the wait ends with an exception, the messages below and Resume are skipped.
                await controller.Result.WithCancellation(token);
            }

            // Order: popup closed, Ended, then End; the state machine resumes only after all
            // three.
            _eventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
            _eventAggregator.SendMessage<Ended>();
            // The first End argument is passed as default; the others are the dto's amount, total
            // and mode id.
            _eventAggregator.SendMessage<End>(new End(default, dto.FreeSpinsAmount, dto.TotalFreeSpins, dto.FreeSpinModeId));
            _stateMachine.Resume();
        }
    }
}
