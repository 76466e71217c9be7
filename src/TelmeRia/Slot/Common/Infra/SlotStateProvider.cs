/*
 * Turns the game state machine's free-spin states into a slot mode and events. SetStateMachine
 * resets the mode to Regular and subscribes to the state machine. Entering BeginFreeSpins or
 * FreeSpinRecovery switches to RegularFreespins and raises the start events. Entering
 * EndOfFreeSpins raises BeforeStopFreeSpins, and leaving it switches back to Regular and raises
 * the stop events. Autospin mode is a separate flag whose setter raises its own events.
 * GetSpinConfig reads the current mode, so callers get the free-spin config only between those
 * transitions.
 */
using System;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Common.Infra
{
    /// <summary>
    /// Follows the game state machine: free spins start when BeginFreeSpins or FreeSpinRecovery
    /// is entered and stop when EndOfFreeSpins is left; autospins follow IsAutospins.
    /// </summary>
    public class SlotStateProvider : ISlotStateProvider
    {
        /// <summary>
        /// Null until SetStateMachine, so IsIdle reports false before that call.
        /// </summary>
        private IGameStateMachine<SpinResponse> _stateMachine;
        private bool _isAutospins;

        public event Action<SlotState, SlotState, SpinResponse> StateChanged;
        public event Action<SpinResponse> StartGeneralFreeSpins;
        public event Action<SpinResponse> StartFreeSpins;
        public event Action<SpinResponse> BeforeStopFreeSpins;
        public event Action<SpinResponse> StopGeneralFreeSpins;
        public event Action<SpinResponse> StopFreeSpins;
        public event Action StartAutospins;
        public event Action StopAutospins;

        public SlotState State { get; private set; }

        /// <summary>
        /// A bit test: true whenever State shares a bit with RegularFreespins. IsRegularFreespins
        /// needs exact equality, so it is false for any combined value.
        /// </summary>
        public bool IsFreespins => (State & SlotState.RegularFreespins) != 0;

        public bool IsRegularFreespins => State == SlotState.RegularFreespins;

        public bool IsIdle => _stateMachine != null && _stateMachine.ActiveStateIs(GameStateMachineStates.Idle);

        public bool IsAutospins
        {
            get { return _isAutospins; }
            set
            {
                // Events fire only on a real change. Setting true twice raises StartAutospins
                // once.
                if (_isAutospins == value) return;
                _isAutospins = value;
                if (value)
                    StartAutospins?.Invoke();
                else
                    StopAutospins?.Invoke();
            }
        }

        public void SetStateMachine(IGameStateMachine<SpinResponse> stateMachine)
        {
            _stateMachine = stateMachine;
            // Sets Regular with no response. StateChanged fires only if State held something else.
            ChangeState(SlotState.Regular, null);
            stateMachine.BeginFreeSpins.ParamedEntered += OnFreeSpinsEntered;
            stateMachine.FreeSpinRecovery.ParamedEntered += OnFreeSpinsEntered;
            stateMachine.EndOfFreeSpins.ParamedEntered += OnEndOfFreeSpinsEntered;
            stateMachine.EndOfFreeSpins.ParamedExited += OnEndOfFreeSpinsExited;
        }

        /// <summary>
        /// The spin config of the current mode: free spins use the free spin config.
        /// </summary>
        public ISpinConfig GetSpinConfig(IGameConfig gameConfig)
        {
            return IsFreespins ? gameConfig.FreeSpinConfig : gameConfig.RegularSpinConfig;
        }

        private void OnFreeSpinsEntered(SpinResponse current, SpinResponse previous)
        {
            // Recovery followed by BeginFreeSpins must not start the free spins twice.
            if (IsFreespins) return;
            // State changes first, so handlers of the start events already see IsFreespins and get
            // the free-spin config.
            ChangeState(SlotState.RegularFreespins, current);
            StartGeneralFreeSpins?.Invoke(current);
            StartFreeSpins?.Invoke(current);
        }

        private void OnEndOfFreeSpinsEntered(SpinResponse current, SpinResponse previous)
        {
            // Raised on entering, while State is still RegularFreespins.
            BeforeStopFreeSpins?.Invoke(current);
        }

        private void OnEndOfFreeSpinsExited(SpinResponse current, SpinResponse previous)
        {
            // Regular is set before the stop events. They fire in the reverse order of the start
            // events, the specific one before the general one.
            ChangeState(SlotState.Regular, current);
            StopFreeSpins?.Invoke(current);
            StopGeneralFreeSpins?.Invoke(current);
        }

        private void ChangeState(SlotState state, SpinResponse response)
        {
            var previous = State;
            State = state;
            // Setting the current state again raises nothing.
            if (previous != state)
                StateChanged?.Invoke(previous, state, response);
        }
    }
}
