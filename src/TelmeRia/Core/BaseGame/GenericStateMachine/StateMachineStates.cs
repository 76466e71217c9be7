namespace TelmeRia.Core.BaseGame.GenericStateMachine
{
    /// <summary>
    /// The states of the core round flow. Behaviours register and join states by nameof these
    /// members, so each name is the state id GameStateMachineStates holds for it.
    /// </summary>
    public enum StateMachineStates
    {
        InitGame,
        Idle,
        MakeRequest,
        RegularSpin,
        Stop,
        ImmediatelyStop,
        Scatter,
        Bonus,
        BonusRecovery,
        BeginFreeSpins,
        FreeSpin,
        FreeSpinRecovery,
        EndOfFreeSpins
    }
}
