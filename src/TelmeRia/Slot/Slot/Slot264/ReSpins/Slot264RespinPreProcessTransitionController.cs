/*
 * Runs on the Respins to MakeRequest transition. Before each respin request it sets the counter
 * panel to one less than the respin count in the current response, then plays the start-respin
 * action from the slot action provider.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot252.Animations;
using JetBrains.Annotations;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot264.ReSpins
{
    internal class Slot264RespinPreProcessTransitionController : TransitionControllerBase
    {
        private readonly ISlot252SlotActionProvider _startActionProvider;
        private readonly ISlot137RespinCounterPanel _counterPanel;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot264RespinPreProcessTransitionController([NotNull] ISlot252SlotActionProvider startActionProvider, [NotNull] ISlot137RespinCounterPanel counterPanel,
            IResponseProvider<SpinResponse> responseProvider)
        {
            _startActionProvider = startActionProvider;
            _counterPanel = counterPanel;
            _responseProvider = responseProvider;
        }

        [NotNull]
        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // SequenceInterval runs the counter update first, at end of frame, so the panel
            // already shows the reduced value when the start action plays; for example, a
            // ReSpinCount of 3 is shown as 2.
            return new SequenceInterval(
                new FuncIntervalAction(
                    () => { _counterPanel.ManualUpdate(_responseProvider.Current.ReSpinCount - 1, true); },
                    useEndOfFrame: true
                ),
                _startActionProvider.GetStartRespinAction()
            );
        }

        [NotNull]
        protected override Core.BaseGame.GenericStateMachine.TransitionIndex GetTransitionIndex()
        {
            // Registers this controller for the Respins to MakeRequest transition.
            return Core.BaseGame.GenericStateMachine.TransitionIndex
                .FromType<RespinsSlot.Transitions.RespinsToMakeRequest>("Respins", "MakeRequest");
        }
    }
}
