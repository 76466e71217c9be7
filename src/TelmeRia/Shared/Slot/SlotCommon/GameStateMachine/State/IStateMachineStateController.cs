/*
 * Contract for attaching state enter actions to a given game state machine.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;

namespace TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State
{
    public interface IStateMachineStateController
    {
        void SetStateEnterAction(IGameStateMachine stm);
    }
}
