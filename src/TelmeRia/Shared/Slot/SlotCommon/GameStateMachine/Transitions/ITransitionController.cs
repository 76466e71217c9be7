/*
 * Contract for attaching transition actions to a given game state machine.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;

namespace TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions
{
    public interface ITransitionController
    {
        void SetTransitionAction(IGameStateMachine stm);
    }
}
