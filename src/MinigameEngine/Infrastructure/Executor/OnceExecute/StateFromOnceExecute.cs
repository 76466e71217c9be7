using Monosyne.Fsm;

namespace MinigameEngine.Infrastructure.Executor.OnceExecute
{
    /// <summary>
    /// Enters the state only if the machine is currently in the given from-state; otherwise it
    /// ends at once, with no pass or loop of the state.
    /// </summary>
    internal class StateFromOnceExecute : StateOnceExecute
    {
        private readonly AbstractState _fromState;

        public StateFromOnceExecute(BaseState machine, AbstractState state, AbstractState fromState, bool loop, bool isInitial, int iteration) 
            : base(machine, state, loop, isInitial, iteration)
        {
            _fromState = fromState;
        }

        protected override void StartCore()
        {
            bool isSame = false;
            foreach (var activeState in Machine.GetActiveStates())
            {
                // Equals is used, so a from-state that compares equal to any active state matches.
                if (_fromState.Equals(activeState))
                {
                    isSame = true;
                    break;
                }
            }
            if (isSame)
            {
                base.StartCore();
            }
            else
            {
                Unsubscribe(State);
                RaiseDoneEvent();
            }
        }
    }
}
