/*
 * Forwards ISlotStateProvider to the environment's slot state, read on every use. Event
 * subscriptions bind to the provider present at that moment, and the autospin flag is written
 * straight through.
 */
using System;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the machine's slot state: every member goes to the state provider the environment holds when it is used.
    /// </summary>
    public class SlotStateProviderDecoratorComponent : EnvironmentComponent, ISlotStateProvider
    {
        /// <summary>
        /// Read on every access; a null slot state makes every member throw NullReferenceException.
        /// </summary>
        private ISlotStateProvider State => MachineEnvironment.SlotState;

        /// <summary>
        /// Add and remove each go to the current provider, so a handler stays with the provider
        /// that was current when it was added.
        /// </summary>
        public event Action<SlotState, SlotState, SpinResponse> StateChanged { add => State.StateChanged += value; remove => State.StateChanged -= value; }
        public event Action<SpinResponse> StartGeneralFreeSpins { add => State.StartGeneralFreeSpins += value; remove => State.StartGeneralFreeSpins -= value; }
        public event Action<SpinResponse> StartFreeSpins { add => State.StartFreeSpins += value; remove => State.StartFreeSpins -= value; }
        public event Action<SpinResponse> BeforeStopFreeSpins { add => State.BeforeStopFreeSpins += value; remove => State.BeforeStopFreeSpins -= value; }
        public event Action<SpinResponse> StopGeneralFreeSpins { add => State.StopGeneralFreeSpins += value; remove => State.StopGeneralFreeSpins -= value; }
        public event Action<SpinResponse> StopFreeSpins { add => State.StopFreeSpins += value; remove => State.StopFreeSpins -= value; }
        public event Action StartAutospins { add => State.StartAutospins += value; remove => State.StartAutospins -= value; }
        public event Action StopAutospins { add => State.StopAutospins += value; remove => State.StopAutospins -= value; }

        /// <summary>
        /// Implemented explicitly because this class's private State property already uses that
        /// name.
        /// </summary>
        SlotState ISlotStateProvider.State => State.State;
        public bool IsFreespins => State.IsFreespins;
        public bool IsRegularFreespins => State.IsRegularFreespins;

        public bool IsAutospins
        {
            get => State.IsAutospins;
            set => State.IsAutospins = value;
        }

        public bool IsIdle => State.IsIdle;

        /// <summary>
        /// Hands the machine to the current provider; a provider the environment holds later does
        /// not receive it from here.
        /// </summary>
        public void SetStateMachine(IGameStateMachine<SpinResponse> stateMachine) => State.SetStateMachine(stateMachine);
    }
}
