/*
 * Builds the action that runs when a spin triggering respins stops. It stops the reels, plays the
 * win lines, runs the fallen-icon start animation and the respin start popup, switches the slot to
 * respin mode, then lets the fallen-icon controller process the result. These steps form one
 * SeriesAction in that order, so the switch comes after the popup step. GetTransitionIndex binds
 * the action to the move from MakeRequest to Stop in the begin-respins transition type.
 */
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using System.Threading;
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot245.FallenIcons;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.RespinsSlot.Transitions;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot253.SlotSwitcher;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot245.Transitions
{
    public class Slot245BeginReSpinsTransitionController : TransitionControllerBase
    {
        private readonly ISlotSwitcherController _switcher;
        private readonly Slot245FallenIconsStartAnimationProvider _startAnimationProvider;
        private readonly IReSpinsPopupController _eventSender;
        private readonly Slot245FallenIconsController _iconsController;
        private readonly ISlotActionProvider _stopActionProvider;
        private readonly ISlotActionProvider _winLinesActionProvider;
        private readonly IStageHolder _stageHolder;

        public Slot245BeginReSpinsTransitionController(ISlotSwitcherController switcher,
            Slot245FallenIconsStartAnimationProvider startAnimationProvider,
            IReSpinsPopupController eventSender,
            Slot245FallenIconsController iconsController,
            ISlotActionProvider stopActionProvider,
            ISlotActionProvider winLinesActionProvider,
            IStageHolder stageHolder)
        {
            _switcher = switcher;
            _startAnimationProvider = startAnimationProvider;
            _eventSender = eventSender;
            _iconsController = iconsController;
            _stopActionProvider = stopActionProvider;
            _winLinesActionProvider = winLinesActionProvider;
            _stageHolder = stageHolder;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // The token is read once at build time from the stage current then, and both async
            // steps share it.
            CancellationToken token = _stageHolder.CurrentStage.StageCancellationToken;

            return new SeriesAction(new[]
            {
                _stopActionProvider.GetAction(),
                _winLinesActionProvider.GetAction(),
                new LazyAction(_startAnimationProvider.GetAnimation),
                new LazyTaskAction(_eventSender.ShowStartPopupAsync, token),
                new FuncIntervalAction(_switcher.SwitchToReSpins, true),
                new LazyTaskAction(_iconsController.ProcessAsync, token)
            });
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            return TransitionIndex.FromType<MakeRequestToStopBeginRespins<SpinResponse>>("MakeRequest", "Stop");
        }
    }
}
