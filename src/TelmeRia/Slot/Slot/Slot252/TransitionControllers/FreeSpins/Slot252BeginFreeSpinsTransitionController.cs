/*
 * Decides what happens when the state machine moves from Scatter to FreeSpin. It chooses between
 * an action that switches the slot to free spins and an empty action, by comparing the free-spin
 * counts in the previous and current spin responses.
 */
using System.Diagnostics.CodeAnalysis;

using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot252.RespinAnimation;
using TelmeRia.Slot.Slot.Slot252.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot252.Transitions;
using TelmeRia.Slot.SlotCommon.Slot252;
using static TelmeRia.Slot.SlotCommon.Slot252.Slot252Events;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot252.TransitionControllers.FreeSpins
{
    [ExcludeFromCodeCoverage]
    internal class Slot252BeginFreeSpinsTransitionController : TransitionControllerBase
    {
        private readonly ISlotSwitcherController _switcher;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot252BeginFreeSpinsTransitionController(
            ISlotSwitcherController switcher,
            IResponseProvider<SpinResponse> responseProvider)
        {
            _switcher = switcher;
            _responseProvider = responseProvider;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // Switching is skipped only when a previous response exists with a nonzero free-spin
            // count and the current count is at least that large. Previous 3 and current 5 give
            // the empty action. Previous 4 and current 2, previous 0, or no previous response all
            // switch, because a null count compared with 0 is false.
            return _responseProvider.Previous?.FreeSpins.Count > 0
                && _responseProvider.Current.FreeSpins.Count >= _responseProvider.Previous?.FreeSpins.Count
                ? new EmptyIntervalAction()
                : new FuncIntervalAction(_switcher.SwitchToFreeSpins);
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            return TransitionIndex.FromType<ScatterToFreeSpin<SpinResponse>>(
                "Scatter",
                "FreeSpin");
        }
    }
}
