// Stand-in for the engine's Monosyne.Fsm.ExclusiveState: a state with one active child at a time; it enters its
// InitialState (or the child at the given index) when it is entered.
namespace Monosyne.Fsm
{
    public class ExclusiveState : BaseState
    {
        private readonly int _initialIndex;

        public ExclusiveState(int initialIndex) : this(null, initialIndex)
        {
        }

        public ExclusiveState(BaseState parentState, int initialIndex = 0) : base(parentState)
        {
            _initialIndex = initialIndex;
        }

        public AbstractState InitialState { get; set; }

        protected override AbstractState GetInitialState()
        {
            if (InitialState != null)
            {
                return InitialState;
            }

            return _initialIndex >= 0 && _initialIndex < Children.Count ? Children[_initialIndex] : null;
        }
    }
}
