using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Components;
using SpinResult = Slots.Common.API.Model.Machine.SpinResult;

namespace TelmeRia.Slot.Components
{
    /// <summary>
    /// Base of the slot components: keeps the machine environment it is given, takes the machine's
    /// game state machine (GetStateMachineInternal) when the state machines are initialized, notes when it is
    /// disposed, and does nothing in the other lifecycle steps, which subclasses override as they
    /// need. The responses it reads are the ones of the Stop state; the start, last response and
    /// spin result are the response wrapper's.
    /// </summary>
    public class SlotComponent : ISlotComponent
    {
        protected bool _isDisposed;

        protected MachineEnvironment MachineEnvironment { get; private set; }

        protected IGameStateMachine<SpinResponse> GameStateMachine { get; private set; }

        protected SpinResponse CurrentResponse => GameStateMachine.Stop.CurrentResponse;

        protected SpinResponse PreviousResponse => GameStateMachine.Stop.PreviousResponse;

        protected SpinResponse StartGameResponse => MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse;

        protected SpinResponse LastResponse => MachineEnvironment.ResponseWrapper.LastResponse;

        protected SpinResult SpinResult => MachineEnvironment.ResponseWrapper.SpinResult;

        public virtual void SetGameEnvironment(MachineEnvironment environment)
        {
            MachineEnvironment = environment;
        }

        public virtual void OnGameSceneLoaded(GameComponent scene)
        {
        }

        public virtual void InitializeStateMachine()
        {
            GameStateMachine = GetStateMachineInternal();
        }

        /// <summary>
        /// The game state machine the component follows: the machine's own, unless a subclass wants another
        /// (a typed one, or the one it makes).
        /// </summary>
        protected virtual IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            return MachineEnvironment.GetGameStateMachine<IGameStateMachine<SpinResponse>>();
        }

        public virtual void Load(LoadContext context)
        {
        }

        public virtual void Unload(LoadContext context)
        {
        }

        public virtual void Initialize()
        {
        }

        public virtual void Deinitialize()
        {
        }

        public virtual void Subscribe()
        {
        }

        public virtual void Unsubscribe()
        {
        }

        public virtual void Dispose()
        {
            _isDisposed = true;
        }
    }
}
