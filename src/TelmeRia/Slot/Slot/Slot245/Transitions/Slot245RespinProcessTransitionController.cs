/*
 * Builds the action for a respin stop: the reels stop, then the fallen-icon controller processes
 * the result with the current stage's cancellation token. It is bound to the move from MakeRequest
 * to Stop in the respin transition type.
 */
using Monosyne.Actions.Interval;
using System.Threading;
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot245.FallenIcons;
using TelmeRia.Slot.RespinsSlot.Transitions;
using TelmeRia.Slot.Actions;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot245.Transitions
{
    public class Slot245RespinProcessTransitionController : TransitionControllerBase
    {
        private readonly Slot245FallenIconsController _iconsController;
        private readonly IStageHolder _stageHolder;
        private readonly ISlotActionProvider _stopActionProvider;

        public Slot245RespinProcessTransitionController(
            Slot245FallenIconsController iconsController, 
            IStageHolder stageHolder,
            ISlotActionProvider stopActionProvider)
        {
            _iconsController = iconsController;
            _stageHolder = stageHolder;
            _stopActionProvider = stopActionProvider;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            CancellationToken token = _stageHolder.CurrentStage.StageCancellationToken;

            // Unlike the begin-respins transition, no win line step runs between the stop and the
            // icon processing.
            return new SequenceInterval(new[]
            {
                _stopActionProvider.GetAction(),
                new LazyTaskAction(_iconsController.ProcessAsync, token)
            });
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            return TransitionIndex.FromType<MakeRequestToStopRespins<SpinResponse>>("MakeRequest", "Stop");
        }
    }
}
