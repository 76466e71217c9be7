/*
 * Supplies the action for the Stop to Respins transition: the index picks the StopToRespins
 * transition between those two states, and the injected win-line factory builds the action played
 * on it.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.RespinsSlot.Transitions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot268.TransitionControllers
{
    /// <summary>
    /// On the Stop to Respins transition, shows the win lines with the FreeSpin line action.
    /// </summary>
    public class Slot268ReSpinsTransitionController : TransitionControllerBase
    {
        private readonly WinLineActionFactory _actionFactory;

        public Slot268ReSpinsTransitionController(WinLineActionFactory actionFactory)
        {
            _actionFactory = actionFactory;
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            return TransitionIndex.FromType<
                StopToRespins<SpinResponse>>("Stop",
                "Respins");
        }

        /// <summary>
        /// Uses the FreeSpin line type, the same type the Stop to EndOfRespins transition starts
        /// with, so mid-round and final respin wins go through one line action type.
        /// </summary>
        internal override AbstractIntervalAction BuildTransitionAction()
        {
            return _actionFactory.Create(WinLineActionType.FreeSpin);
        }
    }
}
