/*
 * Extends a generic game state machine that needs the regular behaviour with a re-spin round.
 * ConfigureStates adds four response states and ConfigureTransitions wires them into states that
 * already exist. MakeTransitionTo adds a re-spin transition built with the shared ResponseHolder,
 * and RefreshTransitionTo puts an existing base transition back after them. A round runs from
 * MakeRequest through Stop to BeginRespins, then Respins and back to MakeRequest, and leaves
 * through EndOfRespins.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.RespinsSlot.Transitions;
using Monosyne.Fsm;

namespace TelmeRia.Shared.Slot.RespinsSlot
{
    /// <summary>
    /// The re-spins of a generic game state machine, as RespinsStateMachine has them: the BeginRespins,
    /// Respins, EndOfRespins and RespinsRecovery states and the transitions that begin, run, end and
    /// recover a re-spin round. As there, the re-spin exits come before the base ones: the base exits a
    /// re-spin response also passes are put back behind them.
    /// </summary>
    public class ReSpinGameStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        public override StateMachineBehavior BehaviorType => StateMachineBehavior.ReSpins;

        public ReSpinGameStateMachineBehavior(ResponseHolder<TResponse> responseHolder) : base(responseHolder)
        {
        }

        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            // The transitions below use states such as MakeRequest, Stop and Idle by name, and
            // this behaviour does not add those states itself.
            yield return StateMachineBehavior.Regular;
        }

        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
            // State names are plain strings and must match the names in ConfigureTransitions
            // exactly. The stm argument is not used.
            builder.AddResponseState("BeginRespins");
            builder.AddResponseState("Respins");
            builder.AddResponseState("EndOfRespins");
            builder.AddResponseState("RespinsRecovery");
        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            // All five exits from MakeRequest lead to Stop. The three re-spin ones are added first
            // and the free spin and regular spin ones are refreshed after them.
            builder.From("MakeRequest")
                .MakeTransitionTo<MakeRequestToStopBeginRespins<TResponse>>("Stop", t => new MakeRequestToStopBeginRespins<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<MakeRequestToStopRespins<TResponse>>("Stop", t => new MakeRequestToStopRespins<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<MakeRequestToEndRespins<TResponse>>("Stop", t => new MakeRequestToEndRespins<TResponse>(t, ResponseHolder))
                .RefreshTransitionTo<MakeRequestToStopFreeSpin<TResponse>>("Stop")
                .RefreshTransitionTo<MakeRequestToStopRegularSpin<TResponse>>("Stop");

            // From Stop a response can go to BeginRespins, Respins or EndOfRespins, all listed
            // ahead of the refreshed FreeSpin and RegularSpin exits.
            builder.From("Stop")
                .MakeTransitionTo<StopToBeginRespins<TResponse>>("BeginRespins", t => new StopToBeginRespins<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<StopToRespins<TResponse>>("Respins", t => new StopToRespins<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<StopToEndRespins<TResponse>>("EndOfRespins", t => new StopToEndRespins<TResponse>(t, ResponseHolder))
                .RefreshTransitionTo<StopToFreeSpin<TResponse>>("FreeSpin")
                .RefreshTransitionTo<StopToRegularSpin<TResponse>>("RegularSpin");

            // BeginRespins and Respins have one exit each. Respins sends the machine back to
            // MakeRequest for the next re-spin, through a transition built without the response
            // holder.
            builder.From("BeginRespins")
                .MakeTransitionTo<BeginRespinsToRespins<TResponse>>("Respins", t => new BeginRespinsToRespins<TResponse>(t, ResponseHolder));
            builder.From("Respins")
                .MakeTransitionTo<RespinsToMakeRequest>("MakeRequest", t => new RespinsToMakeRequest(t));

            // EndOfRespins can lead to Scatter, FreeSpin, EndOfFreeSpins or Idle, so a round can
            // close inside free spins as well as in the base game.
            builder.From("EndOfRespins")
                .MakeTransitionTo<EndRespinsToScatter<TResponse>>("Scatter", t => new EndRespinsToScatter<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<EndRespinsToFreeSpin<TResponse>>("FreeSpin", t => new EndRespinsToFreeSpin<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<EndRespinsToEndFreeSpin<TResponse>>("EndOfFreeSpins", t => new EndRespinsToEndFreeSpin<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<EndRespinsToIdle<TResponse>>("Idle", t => new EndRespinsToIdle<TResponse>(t, ResponseHolder));

            // InitGame, FreeSpinRecovery, EndOfFreeSpins and BeginFreeSpins each gain an exit to
            // RespinsRecovery, which leads only into Respins. Their refreshed base exits stay
            // behind it.
            builder.From("InitGame")
                .MakeTransitionTo<InitToRespinsRecovery<TResponse>>("RespinsRecovery", t => new InitToRespinsRecovery<TResponse>(t, ResponseHolder))
                .RefreshTransitionTo<InitToIdle<TResponse>>("Idle");
            builder.From("FreeSpinRecovery")
                .MakeTransitionTo<FreeSpinRecoveryToRespinsRecovery<TResponse>>("RespinsRecovery", t => new FreeSpinRecoveryToRespinsRecovery<TResponse>(t, ResponseHolder))
                .RefreshTransitionTo<FreeSpinRecoveryToFreeSpin<TResponse>>("FreeSpin");
            builder.From("EndOfFreeSpins")
                .MakeTransitionTo<EndFreeSpinToRespinRecovery<TResponse>>("RespinsRecovery", t => new EndFreeSpinToRespinRecovery<TResponse>(t, ResponseHolder));
            builder.From("BeginFreeSpins")
                .MakeTransitionTo<BeginFreeSpinToRespinRecovery<TResponse>>("RespinsRecovery", t => new BeginFreeSpinToRespinRecovery<TResponse>(t, ResponseHolder))
                .RefreshTransitionTo<BeginFreeSpinToFreeSpin<TResponse>>("FreeSpin");
            builder.From("RespinsRecovery")
                .MakeTransitionTo<RespinsRecoveryToRespin<TResponse>>("Respins", t => new RespinsRecoveryToRespin<TResponse>(t, ResponseHolder));

            // After Bonus, any of the three re-spin states can be entered directly, ahead of the
            // refreshed FreeSpin and RegularSpin exits, just as from Stop.
            builder.From("Bonus")
                .MakeTransitionTo<BonusToBeginRespins<TResponse>>("BeginRespins", t => new BonusToBeginRespins<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<BonusToRespins<TResponse>>("Respins", t => new BonusToRespins<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<BonusToEndRespins<TResponse>>("EndOfRespins", t => new BonusToEndRespins<TResponse>(t, ResponseHolder))
                .RefreshTransitionTo<BonusToFreeSpin<TResponse>>("FreeSpin")
                .RefreshTransitionTo<BonusToRegularSpin<TResponse>>("RegularSpin");
        }
    }
}
