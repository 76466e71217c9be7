/*
 * Attaches the async end-of-free-spins routine to the StopToEndFreeSpin transition from
 * WinLinesAction to EndOfFreeSpins.
 */
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.Footer;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot270.Transitions
{
    internal class Slot270EndFreeSpinsTransitionController : TransitionControllerBase
    {
        private readonly Slot270EndFreeSpinsActionProvider _actionProvider;
        private readonly IStageHolder _stageHolder;
        
        public Slot270EndFreeSpinsTransitionController(Slot270EndFreeSpinsActionProvider actionProvider,
            IStageHolder stageHolder)
        {
            _actionProvider = actionProvider;
            _stageHolder = stageHolder;
        }
        
        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // The stage's token is read when the action is built and passed into
            // EndFreeSpinsAsync, which checks it before its first UI change and after its awaits.
            return new LazyTaskAction(_ => _actionProvider.EndFreeSpinsAsync(_), _stageHolder.CurrentStage.StageCancellationToken);
        }

        protected override TransitionIndex GetTransitionIndex() =>
            TransitionIndex.FromType<StopToEndFreeSpin<SpinResponse>>("WinLinesAction", "EndOfFreeSpins");
    }
}
