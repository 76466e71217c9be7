/*
 * Stores transitions added under source and target names. They are retrieved either by that pair
 * with a requested type or by TransitionIndex, which also keys removal.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GenericStateMachine
{
    public interface IStateMachineTransitionHolder
    {
        void AddTransition<T>(string from, string to, T transition) where T : AbstractTransition;

        void RemoveTransition(TransitionIndex transitionIndex);
        T GetTransition<T>(string from, string to) where T : AbstractTransition;
        ITransition GetTransition(TransitionIndex index);
    }
}
