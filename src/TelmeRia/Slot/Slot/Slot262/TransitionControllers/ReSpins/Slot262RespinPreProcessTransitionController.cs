/*
 * Builds the Respins to MakeRequest transition that runs before each re-spin request. The counter
 * panel is set to one less than the response's ReSpinCount, and then the start re-spin action
 * plays.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.RespinsSlot.Transitions;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot252.Animations;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot262.TransitionControllers.ReSpins
{
    internal class Slot262RespinPreProcessTransitionController : TransitionControllerBase
    {
        private readonly ISlot252SlotActionProvider _startActionProvider;
        private readonly ISlot137RespinCounterPanel _counterPanel;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot262RespinPreProcessTransitionController(
            ISlot252SlotActionProvider startActionProvider,
            ISlot137RespinCounterPanel counterPanel,
            IResponseProvider<SpinResponse> responseProvider
        )
        {
            _startActionProvider = startActionProvider;
            _counterPanel = counterPanel;
            _responseProvider = responseProvider;
        }

        /// <summary>
        /// The count is read inside the lambda, from the response current when the step runs. A
        /// ReSpinCount of 3 passes 2 to the panel, and 0 would pass -1, as no check bounds it.
        /// </summary>
        internal override AbstractIntervalAction BuildTransitionAction() => new SequenceInterval(
            new FuncIntervalAction(() => _counterPanel.ManualUpdate(_responseProvider.Current.ReSpinCount - 1, true), true),
            _startActionProvider.GetStartRespinAction());

        protected override TransitionIndex GetTransitionIndex() =>
            TransitionIndex.FromType<RespinsToMakeRequest>("Respins", "MakeRequest");
    }
}
