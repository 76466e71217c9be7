using System.Collections.Generic;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GenericStateMachine
{
    /// <summary>
    /// Optional behaviours layered onto the machine. Custom covers behaviours that fit none of the
    /// named ones.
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
        AutoSpins,
        Base,
        BaseGame,
        BasicBehavior,
        BigWin,
        Bonus,
        BonusGameFeatureTrigger,
        Bookkeeping,
        Bowl520,
        Combiner,
        Common,
        CommonAction,
        CommonBehavior,
        ConditionalWinsTrigger,
        DefaultStateMachine,
        EndOfMultiplierFreeSpins,
        ExecuteIf,
        ExtraWins,
        ExtraWinState,
        Featurewins,
        FreeSpin,
        FreeSpinCommon,
        FreeSpinGame,
        FreeSpins,
        FreeSpinsBaseState,
        FreeSpinsStateExecutor,
        FreeSpinsWithWildSticksStates,
        GenericResponseBehavior,
        HoldAndSpinFreeSpins,
        ImmediatelyStop,
        JackpotWin,
        Line,
        Main,
        Mandatory,
        MegaWin,
        NormalSlotMachine,
        PointOfTruth,
        PreSpin,
        Progress,
        Progressive,
        ReelMultiplier,
        ReelSpin,
        RegularSpin,
        ReleaseExtraWin,
        ReSpinExtraWin,
        RespinExtraWin,
        Respins,
        ResultApplying,
        ScatterReplacement,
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
        SlotGame,
        SlotRespins,
        SlotRespinsRetrigger,
        SpinFlow,
        SpinToFreeSpins,
        StandaloneBonus,
        StateExecutor,
        StopWhenRespinsStopped,
        TestBehavior,
        TransitionsToBigMegaWin,
        UnconditionalWinsTrigger,
        WheelGame,
        Winlines,
        Wins
    };

    public interface IStateMachineBehavior
    {
        StateMachineBehavior BehaviorType { get; }
        /// <summary>
        /// These behaviours must already be applied before this one, because Apply may depend on
        /// the states they add.
        /// </summary>
        IEnumerable<StateMachineBehavior> RequiredBehavior { get; }

        void Apply(ExclusiveState stm, IStateMachineStateHolder stateHolder,
            IStateMachineTransitionHolder transitionHolder);
    }
}
