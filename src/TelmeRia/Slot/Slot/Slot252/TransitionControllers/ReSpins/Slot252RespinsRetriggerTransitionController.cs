/*
 * Handles a respin retrigger on the Stop to Respins transition. It updates the respin counter
 * panel to the current response's count, with sound, and then pauses for the configured retrigger
 * delay.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Components;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.RespinsSlot;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot252.Transitions;
using TelmeRia.Slot.SlotCommon.Slot252;
using Monosyne.Actions.Interval;
using System.Diagnostics.CodeAnalysis;

namespace TelmeRia.Slot.Slot.Slot252.TransitionControllers.ReSpins
{
    [ExcludeFromCodeCoverage]
    internal class Slot252RespinsRetriggerTransitionController : TransitionControllerBase
    {
        private readonly Slot252Config _config;
        private readonly ISlot137RespinCounterPanel _counterPanel;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot252RespinsRetriggerTransitionController(
            Slot252Config config,
            ISlot137RespinCounterPanel counterPanel,
            IResponseProvider<SpinResponse> responseProvider)
        {
            _config = config;
            _counterPanel = counterPanel;
            _responseProvider = responseProvider;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // The delay follows the counter update in sequence, so the transition ends only after
            // the new count has been shown and the pause has passed. A response with ReSpinCount 3
            // shows 3 here, while recovery shows one less.
            return new SequenceInterval(
                _counterPanel.GetManualUpdateAction(_responseProvider.Current.ReSpinCount, playSound: true),
                new DelayAction(_config.Respins.RespinRetriggerDelay));
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            return TransitionIndex.FromType<Slot252StopToRespinsRetriggerTransition<SpinResponse>>("Stop", "Respins");
        }
    }
}
