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
    /// Names the InitGame to RespinsRecovery transition. The injected dependencies are stored, but
    /// this class builds no transition action of its own.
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

        protected override TransitionIndex GetTransitionIndex()
        {
            return TransitionIndex.FromType<InitToRespinsRecovery<SpinResponse>>("InitGame", "RespinsRecovery");
        }
    }
}
