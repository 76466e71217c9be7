/*
 * Names the kinds of behavior that can be applied to a state machine. Also declares how one
 * behavior is applied to the root ExclusiveState through the state and transition holders, and
 * which other kinds it requires.
 */
using System.Collections.Generic;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GenericStateMachine
{
    /// <summary>
    /// Members have no explicit values, so each number follows declaration order and inserting a
    /// member renumbers every later one; ReSpinExtraWin and RespinExtraWin differ only in letter
    /// case and are separate members.
    /// </summary>
    public enum StateMachineBehavior
    {
        Regular,
        BonusGame,
        ReSpins,
        ReSpinsFix,
        ExtraWin,
        Jackpot,
        ReSpinsExtraWin,
        ReSpinsFreeSpinEndOverlap,
        ReSpinsJackpot,
        WalkingIcons,
        Custom,
        BaseGame,
        Bowl520,
        Combiner,
        EndOfMultiplierFreeSpins,
        FreeSpin,
        FreeSpinsWithWildSticksStates,
        HoldAndSpinFreeSpins,
        Progress,
        RegularSpin,
        ReleaseExtraWin,
        ReSpinExtraWin,
        RespinExtraWin,
        Respins,
        ScatterTrigger,
        Slot,
        Slot108,
        Slot203,
        Slot252,
        Slot256,
        Slot277,
        Slot278,
        Slot283,
        Slot287,
        Slot292,
        SlotRespinsRetrigger,
        TestBehavior,
        WheelGame
    };

    public interface IStateMachineBehavior
    {
        StateMachineBehavior BehaviorType { get; }
        IEnumerable<StateMachineBehavior> RequiredBehavior { get; }

        void Apply(ExclusiveState stm, IStateMachineStateHolder stateHolder,
            IStateMachineTransitionHolder transitionHolder);
    }
}
