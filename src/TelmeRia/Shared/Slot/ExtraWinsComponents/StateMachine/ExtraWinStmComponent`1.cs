using System.Threading.Tasks;
using Monosyne.Actions.Interval;
using Monosyne.Fsm;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;

namespace TelmeRia.Shared.Slot.ExtraWinsComponents.StateMachine
{
    /// <summary>
    /// The state-machine form of the big and mega win components: entering the celebration state
    /// StateName sends the win's message (when the machine has that win enabled), and the state
    /// machine goes on once the handler releases the message's awaiter.
    /// </summary>
    public abstract class ExtraWinStmComponent<TResponse> : SlotComponent where TResponse : SpinResponse
    {
        private readonly IGameStateMachine<TResponse> _stm;

        protected ExtraWinStmComponent(IGameStateMachine<TResponse> stm)
        {
            _stm = stm;
        }

        protected abstract string StateName { get; }

        protected abstract bool IsEnabled { get; }

        /// <summary>
        /// Whether winType is the win this component celebrates.
        /// </summary>
        protected abstract bool IsWinType(ExtraWinType winType);

        /// <summary>
        /// Sends the win's message, which holds the awaiter until its handler is done.
        /// </summary>
        protected abstract void SendMessage(Awaiter awaiter);

        public override void Initialize()
        {
            base.Initialize();
            _stm.GetState<BaseState>(StateName).EnterAction = new LazyAction(() => new LazyTaskAction(SendWinAsync));
        }

        /// <summary>
        /// Completes once the win's message is released, at once when the win is not enabled.
        /// </summary>
        protected Task SendWinAsync()
        {
            if (!IsEnabled)
                return Task.CompletedTask;

            var awaiter = new Awaiter();
            awaiter.AddRef();
            SendMessage(awaiter);
            return awaiter.Task;
        }
    }
}
