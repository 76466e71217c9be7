/*
 * Shows the respin start and end popups. The start popup is a scene node, found on first use,
 * whose anim event is posted and awaited on the frame pulse. The end popup is created through the
 * stage popup controller and initialized with the win amount and respin count read from the
 * current response.
 */
using System;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Scene;

namespace TelmeRia.Slot.Slot.Slot268.ReSpinsPopups
{
    public class Slot268ReSpinsPopupController : IReSpinsPopupController
    {
        private readonly IFramePulse _framePulse;
        private readonly Slot268ReSpinsPopupDataProvider _popupDataProvider;
        private readonly SlotStagePopupController _slotStagePopupController;
        private readonly Lazy<AbstractNode> _startReSpinsPopup;

        public Slot268ReSpinsPopupController(
            IFramePulse framePulse,
            ISlotSceneProvider sceneProvider,
            Slot268ReSpinsPopupDataProvider popupDataProvider, SlotStagePopupController slotStagePopupController)
        {
            _framePulse = framePulse;
            _popupDataProvider = popupDataProvider;
            _slotStagePopupController = slotStagePopupController;
            _startReSpinsPopup = new Lazy<AbstractNode>(() => sceneProvider.SlotScene.FindById<AbstractNode>("respin_start_popup"));
        }

        public Task ShowEndPopupAsync(CancellationToken token)
        {
            return _slotStagePopupController.ShowNewPopupV3Async<Slot268EndReSpinsPopup>(popup =>
            {
                // The values are read when the popup is initialized, from whatever response is
                // current at that moment.
                popup.Init(_popupDataProvider.GetCollapsingWinAmount(), _popupDataProvider.GetReSpinsNumber());
            }, token);
        }

        public Task ShowStartPopupAsync(CancellationToken token)
        {
            // The cancellation token is handed to the frame pulse together with the wait action.
            return _framePulse.StartActionAsync(_startReSpinsPopup.Value.PostStateMachineEventAndWait("anim"), token);
        }
    }
}
