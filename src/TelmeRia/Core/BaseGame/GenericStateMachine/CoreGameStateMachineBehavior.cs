/*
 * Sets up the regular spin behavior of a slot-game state machine by registering named states and
 * then wiring the transitions between them. Most states are plain response states. MakeRequest
 * sends spins through the requestor, and Stop is a dedicated stop state; both share the
 * ResponseHolder kept by the base class. Transitions refer to states only by the nameof strings
 * registered in ConfigureStates, so the two methods must use the same StateMachineStates names.
 * Play starts at InitGame, goes out from Idle or FreeSpin to MakeRequest, then to Stop, and from
 * Stop fans out to spin, bonus, scatter and free-spin states before returning to Idle.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;
using States = TelmeRia.Core.BaseGame.GameStateMachine.States;
using Transitions = TelmeRia.Core.BaseGame.GameStateMachine.Transitions;

namespace TelmeRia.Core.BaseGame.GenericStateMachine
{
  /// <summary>
  /// TResponse is limited to SpinResponse or a subtype, and that type is passed down to every
  /// generic state and transition built here.
  /// </summary>
  public class CoreGameStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
    where TResponse : SpinResponse
  {
    /// <summary>
    /// Only the MakeRequest state receives this requestor; no transition uses it.
    /// </summary>
    private readonly ISpinRequestor<TResponse> _requestor;

    /// <summary>
    /// Reports Regular as the behavior kind. This is the same value GetRequiredBehavior yields.
    /// </summary>
    public override StateMachineBehavior BehaviorType => StateMachineBehavior.Regular;

    /// <summary>
    /// The response holder goes to the base constructor and comes back as the ResponseHolder
    /// property, which the states and transitions below use.
    /// </summary>
    public CoreGameStateMachineBehavior(ISpinRequestor<TResponse> requestor,
      ResponseHolder<TResponse> responseHolder) : base(responseHolder)
    {
      _requestor = requestor;
    }

    /// <summary>
    /// This is an iterator, so nothing runs until the caller enumerates it. It yields exactly one
    /// value, Regular.
    /// </summary>
    protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
    {
      yield return StateMachineBehavior.Regular;
    }

    /// <summary>
    /// Each state name is the text of a StateMachineStates member, for example "Bonus", so renaming
    /// a member renames the state. Only MakeRequest and Stop receive stm.
    /// </summary>
    protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
    {
      builder.AddResponseState(nameof(StateMachineStates.Bonus));
      builder.AddResponseState(nameof(StateMachineStates.BonusRecovery));
      builder.AddResponseState(nameof(StateMachineStates.FreeSpin));
      builder.AddResponseState(nameof(StateMachineStates.FreeSpinRecovery));
      builder.AddResponseState(nameof(StateMachineStates.Idle));
      builder.AddResponseState(nameof(StateMachineStates.InitGame));
      // MakeRequest is the only state given the requestor. It also receives the shared
      // ResponseHolder.
      builder.AddState(new States.MakeRequest<TResponse>(stm, _requestor, ResponseHolder,
        nameof(StateMachineStates.MakeRequest)));
      builder.AddResponseState(nameof(StateMachineStates.RegularSpin));
      // Stop is built from its own class instead of AddResponseState and gets the shared
      // ResponseHolder.
      builder.AddState(new States.StopState<TResponse>(stm, nameof(StateMachineStates.Stop), ResponseHolder));
      builder.AddResponseState(nameof(StateMachineStates.ImmediatelyStop));
      builder.AddResponseState(nameof(StateMachineStates.BeginFreeSpins));
      builder.AddResponseState(nameof(StateMachineStates.EndOfFreeSpins));
      builder.AddResponseState(nameof(StateMachineStates.Scatter));
    }

    /// <summary>
    /// Each From block lists every exit of one state. Each MakeTransitionTo supplies a factory
    /// lambda that gets t from the builder and wraps it in a concrete transition class.
    /// </summary>
    protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
    {
      // Bonus has five exits: FreeSpin, BeginFreeSpins, EndOfFreeSpins, RegularSpin and Scatter.
      builder
         .From(nameof(StateMachineStates.Bonus))
         .MakeTransitionTo<Transitions.BonusToFreeSpin<TResponse>>(
            nameof(StateMachineStates.FreeSpin),
            t => new Transitions.BonusToFreeSpin<TResponse>(t, ResponseHolder))
         .MakeTransitionTo<Transitions.BonusToBeginFreeSpin<TResponse>>(
            nameof(StateMachineStates.BeginFreeSpins),
            t => new Transitions.BonusToBeginFreeSpin<TResponse>(t, ResponseHolder))
         .MakeTransitionTo<Transitions.BonusToEndFreeSpin<TResponse>>(
            nameof(StateMachineStates.EndOfFreeSpins),
            t => new Transitions.BonusToEndFreeSpin<TResponse>(t, ResponseHolder))
         .MakeTransitionTo<Transitions.BonusToRegularSpin<TResponse>>(
            nameof(StateMachineStates.RegularSpin),
            t => new Transitions.BonusToRegularSpin<TResponse>(t, ResponseHolder))
         .MakeTransitionTo<Transitions.BonusToScatter<TResponse>>(
            nameof(StateMachineStates.Scatter),
            t => new Transitions.BonusToScatter<TResponse>(t, ResponseHolder));

      // BonusRecovery can go on to Bonus or go back to InitGame.
      builder
         .From(nameof(StateMachineStates.BonusRecovery))
         .MakeTransitionTo<Transitions.BonusRecoveryToBonus<TResponse>>(
            nameof(StateMachineStates.Bonus),
            t => new Transitions.BonusRecoveryToBonus<TResponse>(t, ResponseHolder))
         .MakeTransitionTo<Transitions.BonusRecoveryToInit<TResponse>>(
            nameof(StateMachineStates.InitGame),
            t => new Transitions.BonusRecoveryToInit<TResponse>(t, ResponseHolder));

      // FreeSpin has one exit, MakeRequest. This transition, like IdleToMakeRequest, is built
      // without the ResponseHolder.
      builder
         .From(nameof(StateMachineStates.FreeSpin))
         .MakeTransitionTo<Transitions.FreeSpinToMakeRequest>(
            nameof(StateMachineStates.MakeRequest),
            t => new Transitions.FreeSpinToMakeRequest(t));

      // FreeSpinRecovery has one exit, which leads to FreeSpin.
      builder
         .From(nameof(StateMachineStates.FreeSpinRecovery))
         .MakeTransitionTo<Transitions.FreeSpinRecoveryToFreeSpin<TResponse>>(
            nameof(StateMachineStates.FreeSpin),
            t => new Transitions.FreeSpinRecoveryToFreeSpin<TResponse>(t, ResponseHolder));

      // Idle's only exit is MakeRequest. Its transition is non-generic and receives only t.
      builder
         .From(nameof(StateMachineStates.Idle))
         .MakeTransitionTo<Transitions.IdleToMakeRequest>(
            nameof(StateMachineStates.MakeRequest),
            t => new Transitions.IdleToMakeRequest(t));

      // InitGame has five exits: the two recovery states, BeginFreeSpins, Scatter and Idle.
      builder
         .From(nameof(StateMachineStates.InitGame))
         .MakeTransitionTo<Transitions.InitToBonusRecovery<TResponse>>(
            nameof(StateMachineStates.BonusRecovery),
            t => new Transitions.InitToBonusRecovery<TResponse>(t, ResponseHolder))
         .MakeTransitionTo<Transitions.InitToFreeSpinRecovery<TResponse>>(
            nameof(StateMachineStates.FreeSpinRecovery),
            t => new Transitions.InitToFreeSpinRecovery<TResponse>(t, ResponseHolder))
         .MakeTransitionTo<Transitions.InitToBeginFreeSpin<TResponse>>(
            nameof(StateMachineStates.BeginFreeSpins),
            t => new Transitions.InitToBeginFreeSpin<TResponse>(t, ResponseHolder))
         .MakeTransitionTo<Transitions.InitToScatter<TResponse>>(
            nameof(StateMachineStates.Scatter),
            t => new Transitions.InitToScatter<TResponse>(t, ResponseHolder))
         .MakeTransitionTo<Transitions.InitToIdle<TResponse>>(
            nameof(StateMachineStates.Idle),
            t => new Transitions.InitToIdle<TResponse>(t, ResponseHolder));

      // All five exits from MakeRequest lead to Stop. They differ only in the transition class
      // (begin free spin, bonus, free spin, regular spin, scatter), so reaching Stop can happen
      // through any of those five types.
      builder
         .From(nameof(StateMachineStates.MakeRequest))
         .MakeTransitionTo<Transitions.MakeRequestToStopBeginFreeSpin<TResponse>>(
            nameof(StateMachineStates.Stop),
            t => new Transitions.MakeRequestToStopBeginFreeSpin<TResponse>(t, ResponseHolder))
         .MakeTransitionTo<Transitions.MakeRequestToStopBonus<TResponse>>(
            nameof(StateMachineStates.Stop),
            t => new Transitions.MakeRequestToStopBonus<TResponse>(t, ResponseHolder))
         .MakeTransitionTo<Transitions.MakeRequestToStopFreeSpin<TResponse>>(
            nameof(StateMachineStates.Stop),
            t => new Transitions.MakeRequestToStopFreeSpin<TResponse>(t, ResponseHolder))
         .MakeTransitionTo<Transitions.MakeRequestToStopRegularSpin<TResponse>>(
            nameof(StateMachineStates.Stop),
            t => new Transitions.MakeRequestToStopRegularSpin<TResponse>(t, ResponseHolder))
         .MakeTransitionTo<Transitions.MakeRequestToStopScatter<TResponse>>(
            nameof(StateMachineStates.Stop),
            t => new Transitions.MakeRequestToStopScatter<TResponse>(t, ResponseHolder));

      // RegularSpin has one exit, which returns to Idle.
      builder
         .From(nameof(StateMachineStates.RegularSpin))
         .MakeTransitionTo<Transitions.RegularSpinToIdle<TResponse>>(
            nameof(StateMachineStates.Idle),
            t => new Transitions.RegularSpinToIdle<TResponse>(t, ResponseHolder));

      // Stop has seven exits, more than any other state: EndOfFreeSpins, ImmediatelyStop,
      // BeginFreeSpins, Bonus, FreeSpin, RegularSpin and Scatter.
      builder
         .From(nameof(StateMachineStates.Stop))
         .MakeTransitionTo<Transitions.StopToEndFreeSpin<TResponse>>(
            nameof(StateMachineStates.EndOfFreeSpins),
            t => new Transitions.StopToEndFreeSpin<TResponse>(t, ResponseHolder))
         .MakeTransitionTo<Transitions.StopToImmediatelyStop<TResponse>>(
            nameof(StateMachineStates.ImmediatelyStop),
            t => new Transitions.StopToImmediatelyStop<TResponse>(t, ResponseHolder))
         .MakeTransitionTo<Transitions.StopToBeginFreeSpin<TResponse>>(
            nameof(StateMachineStates.BeginFreeSpins),
            t => new Transitions.StopToBeginFreeSpin<TResponse>(t, ResponseHolder))
         .MakeTransitionTo<Transitions.StopToBonus<TResponse>>(
            nameof(StateMachineStates.Bonus),
            t => new Transitions.StopToBonus<TResponse>(t, ResponseHolder))
         .MakeTransitionTo<Transitions.StopToFreeSpin<TResponse>>(
            nameof(StateMachineStates.FreeSpin),
            t => new Transitions.StopToFreeSpin<TResponse>(t, ResponseHolder))
         .MakeTransitionTo<Transitions.StopToRegularSpin<TResponse>>(
            nameof(StateMachineStates.RegularSpin),
            t => new Transitions.StopToRegularSpin<TResponse>(t, ResponseHolder))
         .MakeTransitionTo<Transitions.StopToScatter<TResponse>>(
            nameof(StateMachineStates.Scatter),
            t => new Transitions.StopToScatter<TResponse>(t, ResponseHolder));

      // ImmediatelyStop leads only back to Stop, so Stop and ImmediatelyStop form a loop in this
      // graph.
      builder
         .From(nameof(StateMachineStates.ImmediatelyStop))
         .MakeTransitionTo<Transitions.ImmediatelyStopToStop<TResponse>>(
            nameof(StateMachineStates.Stop),
            t => new Transitions.ImmediatelyStopToStop<TResponse>(t, ResponseHolder));

      // BeginFreeSpins has one exit, FreeSpin, which in turn leads to MakeRequest.
      builder
         .From(nameof(StateMachineStates.BeginFreeSpins))
         .MakeTransitionTo<Transitions.BeginFreeSpinToFreeSpin<TResponse>>(
            nameof(StateMachineStates.FreeSpin),
            t => new Transitions.BeginFreeSpinToFreeSpin<TResponse>(t, ResponseHolder));

      // EndOfFreeSpins has one exit, which returns to Idle.
      builder
         .From(nameof(StateMachineStates.EndOfFreeSpins))
         .MakeTransitionTo<Transitions.EndFreeSpinToIdle<TResponse>>(
            nameof(StateMachineStates.Idle),
            t => new Transitions.EndFreeSpinToIdle<TResponse>(t, ResponseHolder));

      // Scatter has four exits: Bonus, RegularSpin, FreeSpin and EndOfFreeSpins. The last is
      // reached through the class spelled ScatterToEndFreespin.
      builder
         .From(nameof(StateMachineStates.Scatter))
         .MakeTransitionTo<Transitions.ScatterToBonus<TResponse>>(
            nameof(StateMachineStates.Bonus),
            t => new Transitions.ScatterToBonus<TResponse>(t, ResponseHolder))
         .MakeTransitionTo<Transitions.ScatterToRegularSpin<TResponse>>(
            nameof(StateMachineStates.RegularSpin),
            t => new Transitions.ScatterToRegularSpin<TResponse>(t, ResponseHolder))
         .MakeTransitionTo<Transitions.ScatterToFreeSpin<TResponse>>(
            nameof(StateMachineStates.FreeSpin),
            t => new Transitions.ScatterToFreeSpin<TResponse>(t, ResponseHolder))
         .MakeTransitionTo<Transitions.ScatterToEndFreespin<TResponse>>(
            nameof(StateMachineStates.EndOfFreeSpins),
            t => new Transitions.ScatterToEndFreespin<TResponse>(t, ResponseHolder));
    }
  }
}
