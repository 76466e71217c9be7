/*
 * Adds slot 280's re-spin and free-spins retrigger flow to the game state machine. ConfigureStates
 * adds a FreeSpinsRetrigger state and hooks several existing states, such as Scatter and the win
 * states, so that entering them pushes the current response into the machine as an event.
 * ConfigureTransitions looks up named response conditions from the condition provider and wires
 * conditional transitions into and out of re-spins. It also swaps the stock Bonus→EndOfRespins and
 * EndOfRespins→BigWin/MegaWin/SuperWin transitions for versions gated by those conditions. The
 * transitions to and from FreeSpinsRetrigger depend on the state added in ConfigureStates.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot252.Transitions;
using TelmeRia.Slot.RespinsSlot.Transitions;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot280.StateMachine
{
    /// <summary>
    /// Re-spin behaviour that also relies on the regular, re-spin and extra-win behaviours being
    /// configured.
    /// </summary>
    public class Slot280StateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        /// <summary>
        /// Supplies the named response conditions that ConfigureTransitions resolves; it is kept
        /// only for that lookup.
        /// </summary>
        private readonly IConditionProvider _conditionProvider;

        /// <summary>
        /// Identifies this behaviour to the base class as the Respins kind.
        /// </summary>
        public override StateMachineBehavior BehaviorType => StateMachineBehavior.Respins;

        public Slot280StateMachineBehavior(ResponseHolder<TResponse> responseHolder,
            IConditionProvider conditionProvider) : base(responseHolder)
        {
            _conditionProvider = conditionProvider;
        }

        /// <summary>
        /// Lists the behaviours that must be configured alongside this one. Apart from
        /// FreeSpinsRetrigger, this class adds no states. The states its transitions start from or
        /// replace, such as EndOfRespins, Bonus and BigWin, are not created here.
        /// </summary>
        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.ReSpins;
            yield return StateMachineBehavior.ExtraWin;
        }

        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
            // Creates the retrigger state. On entry it builds the response event inline from
            // ResponseHolder.CurrentResponse, rather than through the SendResponseEvent helper
            // used for the other states.
            builder.AddResponseState("FreeSpinsRetrigger")
                .SubscribeOnEntered(() => stm.SendEvent(new ResponseEvent<TResponse>(ResponseHolder.CurrentResponse)));
            // These states are only looked up here, not added. Each one gets an entry hook, so the
            // machine receives a response event every time one of them is entered.
            builder.OnState("Scatter").SubscribeOnEntered(() => SendResponseEvent(stm));
            builder.OnState("EndOfFreeSpins").SubscribeOnEntered(() => SendResponseEvent(stm));
            builder.OnState("MegaWin").SubscribeOnEntered(() => SendResponseEvent(stm));
            builder.OnState("BigWin").SubscribeOnEntered(() => SendResponseEvent(stm));
            builder.OnState("SuperWin").SubscribeOnEntered(() => SendResponseEvent(stm));
        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            // The conditions are resolved by name string when transitions are configured. Each
            // name must match one that the provider can return.
            var isFreeSpinsReTrigger =
                _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsFreeSpinsReTrigger");
            var isReSpinsEnd = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsReSpinsEnd");
            var isFreeSpinsAndReSpinsEnd =
                _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsFreeSpinsAndReSpinsEnd");
            var bonusRecoveryToEndReSpinsCondition =
                _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsBonusRecoveryToEndReSpins");
            // This is the inverse of isFreeSpinsAndReSpinsEnd. It lets the two exits from
            // EndOfRespins split on the same test. When free spins and re-spins end together,
            // EndOfFreeSpins is allowed. Otherwise the extra-win transitions are allowed.
            var extraWinAfterReSpinsCondition = isFreeSpinsAndReSpinsEnd.GetInverted().ToResponseCondition<TResponse>();
            
            //FreeSpins retrigger procedure
            builder.From("Scatter").MakeTransitionTo
                <Core.BaseGame.GameStateMachine.Transitions.Infra.ConditionalResponseTransition<TResponse>>(
                    "FreeSpinsRetrigger",
                    t => new Core.BaseGame.GameStateMachine.Transitions.Infra.ConditionalResponseTransition<TResponse>(
                        t, ResponseHolder, isFreeSpinsReTrigger));
            // After a retrigger, the machine goes on to FreeSpin through the stock
            // scatter-to-free-spin transition. The Scatter→FreeSpinsRetrigger step above fires
            // only when IsFreeSpinsReTrigger holds for the held response.
            builder.From("FreeSpinsRetrigger").MakeTransitionTo
                <Core.BaseGame.GameStateMachine.Transitions.ScatterToFreeSpin<TResponse>>("FreeSpin",
                    t => new Core.BaseGame.GameStateMachine.Transitions.ScatterToFreeSpin<TResponse>(t,
                        ResponseHolder));

            //ReSpins entry procedure
            builder.From("InitGame").MakeTransitionTo<Slot252InitToRespinsRecoveryTransition<TResponse>>("RespinsRecovery",
                t => new Slot252InitToRespinsRecoveryTransition<TResponse>(t, ResponseHolder));
            
            // Like the InitGame→RespinsRecovery entry above, this reuses slot 252's transition
            // classes for entering re-spins from Stop.
            builder.From("Stop").MakeTransitionTo<Slot252StopToRespinsRetriggerTransition<TResponse>>("Respins",
                t => new Slot252StopToRespinsRetriggerTransition<TResponse>(t, ResponseHolder));

            //ReSpins exit procedure
            builder.From("EndOfRespins").MakeTransitionTo<Core.BaseGame.GameStateMachine.Transitions.Infra.ConditionalResponseTransition<TResponse>>(
                "EndOfFreeSpins",
                t => new Core.BaseGame.GameStateMachine.Transitions.Infra.ConditionalResponseTransition<TResponse>(
                    t, ResponseHolder, isFreeSpinsAndReSpinsEnd));
            // Removes the stock BonusToEndRespins transition and puts a conditional one in its
            // place. Leaving Bonus for EndOfRespins then depends on IsReSpinsEnd.
            builder.From("Bonus").RemoveTransitionTo<BonusToEndRespins<TResponse>>("EndOfRespins").MakeTransitionTo<Core.BaseGame.GameStateMachine.Transitions.Infra.ConditionalResponseTransition<TResponse>>(
                "EndOfRespins",
                t => new Core.BaseGame.GameStateMachine.Transitions.Infra.ConditionalResponseTransition<TResponse>(
                    t, ResponseHolder, isReSpinsEnd));
            // Recovery into a bonus has its own exit test, IsBonusRecoveryToEndReSpins, separate
            // from the IsReSpinsEnd test used after a live Bonus.
            builder.From("BonusRecovery").MakeTransitionTo<Core.BaseGame.GameStateMachine.Transitions.Infra.ConditionalResponseTransition<TResponse>>(
                "EndOfRespins",
                t => new Core.BaseGame.GameStateMachine.Transitions.Infra.ConditionalResponseTransition<TResponse>(
                    t, ResponseHolder, bonusRecoveryToEndReSpinsCondition));
            // Each extra-win transition is removed and re-added with the same type, with
            // extraWinAfterReSpinsCondition added next to the ExtraWinHelper size check. Example:
            // a response that ends free spins and re-spins at once passes the size check for
            // BigWin but fails the inverted condition. BigWin is then not entered from
            // EndOfRespins, while the EndOfRespins→EndOfFreeSpins condition holds.
            builder.From("EndOfRespins").RemoveTransitionTo<EndRespinsToExtraWinTransition<TResponse>>("BigWin")
                .MakeTransitionTo<EndRespinsToExtraWinTransition<TResponse>>(
                    "BigWin", t => new EndRespinsToExtraWinTransition<TResponse>(
                        t, ResponseHolder, ExtraWinHelper.IsBigWin, extraWinAfterReSpinsCondition))
                .RemoveTransitionTo<EndRespinsToExtraWinTransition<TResponse>>("MegaWin")
                .MakeTransitionTo<EndRespinsToExtraWinTransition<TResponse>>(
                    "MegaWin", t => new EndRespinsToExtraWinTransition<TResponse>(
                        t, ResponseHolder, ExtraWinHelper.IsMegaWin, extraWinAfterReSpinsCondition))
                .RemoveTransitionTo<EndRespinsToExtraWinTransition<TResponse>>("SuperWin")
                .MakeTransitionTo<EndRespinsToExtraWinTransition<TResponse>>(
                    "SuperWin", t => new EndRespinsToExtraWinTransition<TResponse>(
                        t, ResponseHolder, ExtraWinHelper.IsSuperWin, extraWinAfterReSpinsCondition));
        }
    }
}
