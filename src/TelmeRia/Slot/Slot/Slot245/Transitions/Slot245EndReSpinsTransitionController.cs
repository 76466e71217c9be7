/*
 * Builds the action that runs when respins end. The fallen-icon controller processes the last
 * result, then the end popup shows. After that, the icon controller releases its visuals and the
 * slot switches back to regular mode. The first two steps are sequential, and the last two are
 * grouped in a ParallelInterval. The action is bound to the move from Stop to EndOfRespins.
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
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot245.Transitions
{
    public class Slot245EndReSpinsTransitionController : TransitionControllerBase
    {
        private readonly ISlotSwitcherController _switcher;
        private readonly IReSpinsPopupController _reSpins;
        private readonly Slot245FallenIconsController _iconsController;
        private readonly IStageHolder _stageHolder;

        public Slot245EndReSpinsTransitionController(ISlotSwitcherController switcher, IReSpinsPopupController reSpins,
            Slot245FallenIconsController iconsController, IStageHolder stageHolder)
        {
            _switcher = switcher;
            _reSpins = reSpins;
            _iconsController = iconsController;
            _stageHolder = stageHolder;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // The token is taken from the stage current when the action is built and shared by
            // both async steps.
            CancellationToken token = _stageHolder.CurrentStage.StageCancellationToken;

            return new SequenceInterval(new AbstractIntervalAction[]
            {
                new LazyTaskAction(_iconsController.ProcessAsync, token),
                new LazyTaskAction(_reSpins.ShowEndPopupAsync, token),
                new ParallelInterval(new AbstractIntervalAction[]
                {
                    new FuncIntervalAction(_iconsController.Release, true),
                    new FuncIntervalAction(_switcher.SwitchToRegular, true)
                })
            });
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            return TransitionIndex.FromType<StopToEndRespins<SpinResponse>>("Stop", "EndOfRespins");
        }
    }
}
