/*
 * Tracks slot mode for subscribers through the current SlotState and flags for free spins, regular
 * free spins, autospins and idle. It raises events for state changes and for the start and stop of
 * free spins and autospins. It is bound to a game state machine through SetStateMachine.
 * StateChanged passes two states and the response.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using System;

namespace TelmeRia.Slot.Common.Infra
{
    public interface ISlotStateProvider
    {
        event Action<SlotState, SlotState, SpinResponse> StateChanged;
        event Action<SpinResponse> StartGeneralFreeSpins;
        event Action<SpinResponse> StartFreeSpins;
        event Action<SpinResponse> BeforeStopFreeSpins;
        event Action<SpinResponse> StopGeneralFreeSpins;
        event Action<SpinResponse> StopFreeSpins;
        event Action StartAutospins;
        event Action StopAutospins;

        SlotState State { get; }
        bool IsFreespins { get; }
        bool IsRegularFreespins { get; }
        bool IsAutospins { get; set; }
        bool IsIdle { get; }

        void SetStateMachine(IGameStateMachine<SpinResponse> stateMachine);
    }

    /// <summary>
    /// A flags enum with bit values, so states combine with bitwise OR; Unknown is zero, meaning no
    /// flag set.
    /// </summary>
    [System.Flags]
    public enum SlotState
    {
        Unknown = 0,
        Regular = 1 << 0,
        RegularFreespins = 1 << 1
    }
}
