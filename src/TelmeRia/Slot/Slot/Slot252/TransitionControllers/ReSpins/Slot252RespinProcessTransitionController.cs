/*
 * Supplies the action for the MakeRequest to Stop transition of respins, which is whatever the
 * injected stop action provider returns.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.RespinsSlot.Transitions;
using Monosyne.Actions.Interval;
using System.Diagnostics.CodeAnalysis;

namespace TelmeRia.Slot.Slot.Slot252.TransitionControllers.ReSpins
{
    [ExcludeFromCodeCoverage]
    internal class Slot252RespinProcessTransitionController : TransitionControllerBase
    {
        private readonly ISlotActionProvider _stopActionProvider;

        public Slot252RespinProcessTransitionController(ISlotActionProvider stopActionProvider)
        {
            _stopActionProvider = stopActionProvider;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // The provider is called again each time the transition action is built, so it decides
            // how stopping looks on every build.
            return _stopActionProvider.GetAction();
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            return TransitionIndex.FromType<MakeRequestToStopRespins<Core.ReelNetAPI.SpinResponse>>(
                "MakeRequest",
                "Stop");
        }
    }
}
