using System;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Actions.Interval;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.States
{
    /// <summary>
    /// A state of the game state machine that reports its entering, entering end and exit together
    /// with the current and previous response of the shared holder, read at that moment.
    /// </summary>
    public class ResponseState<TResponse> : BaseState, IResponseState<TResponse> where TResponse : SpinResponse
    {
        protected readonly ResponseHolder<TResponse> ResponseHolder;

        public event Action<TResponse, TResponse> ParamedEntering;
        public event Action<TResponse, TResponse> ParamedEntered;
        public event Action<TResponse, TResponse> ParamedExited;

        public TResponse CurrentResponse => ResponseHolder.CurrentResponse;
        public TResponse PreviousResponse => ResponseHolder.PreviousResponse;

        public AbstractIntervalAction StateEnterAction
        {
            get { return EnterAction; }
            set { EnterAction = value; }
        }

        public ResponseState(BaseState parentState, string id, ResponseHolder<TResponse> responseHolder) : base(parentState)
        {
            Id = id;
            ResponseHolder = responseHolder;
            Entering += () => ParamedEntering?.Invoke(CurrentResponse, PreviousResponse);
            Entered += () => ParamedEntered?.Invoke(CurrentResponse, PreviousResponse);
            Exited += () => ParamedExited?.Invoke(CurrentResponse, PreviousResponse);
        }
    }
}
