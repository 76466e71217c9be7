/*
 * Builds the action run when re-spins are retriggered after a stop. The re-spin counter panel
 * moves to the current response's re-spin count, and then a delay from the re-spins config holds
 * the game before it goes on. The response's count is read when the action is built, not when the
 * counter step plays.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotCommon.Slot262.Config;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot252.Transitions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot262.TransitionControllers.ReSpins
{
    internal class Slot262RespinsRetriggerTransitionController : TransitionControllerBase
    {
        /// <summary>
        /// In this class the config supplies only the retrigger delay.
        /// </summary>
        private readonly ISlot262RespinsConfig _config;
        private readonly ISlot137RespinCounterPanel _counterPanel;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot262RespinsRetriggerTransitionController(
            ISlot262RespinsConfig config,
            ISlot137RespinCounterPanel counterPanel,
            IResponseProvider<SpinResponse> responseProvider
        )
        {
            _config = config;
            _counterPanel = counterPanel;
            _responseProvider = responseProvider;
        }

        /// <summary>
        /// The counter is updated to the new full count first. The configured delay then holds the
        /// retrigger before re-spins continue.
        /// </summary>
        internal override AbstractIntervalAction BuildTransitionAction() => new SequenceInterval(
            _counterPanel.GetManualUpdateAction(_responseProvider.Current.ReSpinCount, true),
            new DelayAction(_config.RespinRetriggerDelay)
        );

        /// <summary>
        /// Ties this controller to the transition from the Stop state to the Respins state.
        /// </summary>
        protected override TransitionIndex GetTransitionIndex() =>
            TransitionIndex.FromType<Slot252StopToRespinsRetriggerTransition<SpinResponse>>("Stop", "Respins");
    }
}
