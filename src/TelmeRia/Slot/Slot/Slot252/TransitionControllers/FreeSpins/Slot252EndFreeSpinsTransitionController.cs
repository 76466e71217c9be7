/*
 * Pairs a transition index with the interval action to run on it. GetTransitionIndex names the
 * Stop to EndOfFreeSpins step of StopToEndFreeSpin, and BuildTransitionAction returns a new
 * two-step sequence on each call. The class reads no spin response, so the same steps run however
 * free spins ended. Its only state is the two injected collaborators.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot252.RespinAnimation;
using TelmeRia.Slot.SlotCommon.Slot252;
using static TelmeRia.Slot.SlotCommon.Slot252.Slot252Events;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common;
using System.Diagnostics.CodeAnalysis;

namespace TelmeRia.Slot.Slot.Slot252.TransitionControllers.FreeSpins
{
    /// <summary>
    /// Closes free spins by restoring base reels and switching back to the regular slot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class Slot252EndFreeSpinsTransitionController : TransitionControllerBase
    {
        private readonly ISlotSwitcherController _switcher;
        private readonly ISlot252RespinAnimationController _respinAnimationController;

        public Slot252EndFreeSpinsTransitionController(
            ISlotSwitcherController switcher,
            ISlot252RespinAnimationController respinAnimationController)
        {
            _switcher = switcher;
            _respinAnimationController = respinAnimationController;
        }

        /// <summary>
        /// Both methods are passed as delegates rather than invoked, so they run when the sequence
        /// plays, not while it is built.
        /// </summary>
        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // Random base reels are set before the switch, so the regular slot appears already
            // filled.
            return new SequenceInterval(
                new FuncIntervalAction(_respinAnimationController.SetRandomBaseReels),
                new FuncIntervalAction(_switcher.SwitchToRegular));
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            // The state names must match the ones the StopToEndFreeSpin transition uses for this
            // controller to be tied to it.
            return TransitionIndex.FromType<StopToEndFreeSpin<SpinResponse>>(
                "Stop",
                "EndOfFreeSpins");
        }
    }
}
