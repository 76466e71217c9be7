/*
 * Maps the InitGame to FreeSpinRecovery transition to one action that switches the reels to the
 * free-spin slot. Unlike the Scatter entry controller, it checks no previous response, so the
 * switch runs on every recovery.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot252.SlotSwitcher;
using TelmeRia.Slot.SlotCommon.Slot252;
using static TelmeRia.Slot.SlotCommon.Slot252.Slot252Events;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common;
using System.Diagnostics.CodeAnalysis;

namespace TelmeRia.Slot.Slot.Slot252.TransitionControllers.FreeSpins
{
    /// <summary>
    /// After a restart into free-spin recovery, the free-spin reels are shown immediately, with no
    /// entry animation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class Slot252FreeSpinsRecoveryTransitionController : TransitionControllerBase
    {
        private readonly ISlotSwitcherController _switcher;

        public Slot252FreeSpinsRecoveryTransitionController(ISlotSwitcherController switcher)
        {
            _switcher = switcher;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // The switch is given as a delegate, so it runs when the action plays, not when this
            // method returns.
            return new FuncIntervalAction(_switcher.SwitchToFreeSpins);
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            // Both state names are passed with the transition type, so each must match the
            // InitToFreeSpinRecovery states.
            return TransitionIndex.FromType<InitToFreeSpinRecovery<SpinResponse>>("InitGame", "FreeSpinRecovery");
        }
    }
}
