/*
 * Builds the action for a resumed respin round as three ordered steps, passing the current stage's
 * cancellation token to the one async step.
 */
using System.Threading;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot245.FallenIcons;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.RespinsSlot.Transitions;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot245.Transitions
{
    /// <summary>
    /// Restores a respin round resumed at game start (InitGame to RespinsRecovery): the reels switch
    /// to respins, the sticky icons are rebuilt, then the recovery is reported.
    /// </summary>
    public class Slot245RespinsRecoveryTransitionController : TransitionControllerBase
    {
        private readonly IReSpinsRecoveryController _eventSender;
        private readonly ISlotSwitcherController _switcher;
        private readonly Slot245FallenIconsController _controller;
        private readonly IStageHolder _stageHolder;

        public Slot245RespinsRecoveryTransitionController(IReSpinsRecoveryController eventSender,
            ISlotSwitcherController switcher,
            Slot245FallenIconsController controller, IStageHolder stageHolder)
        {
            _eventSender = eventSender;
            _switcher = switcher;
            _controller = controller;
            _stageHolder = stageHolder;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // The token is read when the action is built, so it is tied to the stage current at
            // that moment.
            CancellationToken token = _stageHolder.CurrentStage.StageCancellationToken;

            // The switch to the respin reel sets comes before the fallen icons are restored, and
            // the recovery report is listed last.
            return new SeriesAction(new AbstractIntervalAction[]
            {
                new FuncIntervalAction(_switcher.SwitchToReSpins, true),
                new LazyTaskAction(_controller.ProcessRecoveryAsync, token),
                new FuncIntervalAction(_eventSender.ProcessRecovery, true)
            });
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            // Keys this controller by the InitToRespinsRecovery transition type, with the InitGame
            // and RespinsRecovery state names.
            return TransitionIndex.FromType<InitToRespinsRecovery<SpinResponse>>("InitGame", "RespinsRecovery");
        }
    }
}
