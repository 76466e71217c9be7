/*
 * Holds the name of the Progressive state and of the begin, main and end states for five
 * characters, each triple copied from its own name convention. It also adds a behavior that makes
 * the Scatter and EndOfFreeSpins states send the held response as an event when entered. The names
 * class builds no states; it only exposes the strings the conventions produced. The behavior
 * defines no transitions of its own, so it changes only what happens on entry to those two states.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;
using SlotState = TelmeRia.Core.BaseGame.GameStateMachineStates;


namespace TelmeRia.Slot.Slot.Slot276.StateMachine
{
    public class Slot276GameStateMachineStates
    {
        /// <summary>
        /// A compile-time constant rather than a convention value.
        /// Slot276ProgressiveStateMachineBehavior uses it both to add the state and to attach its
        /// transitions, so the two always match.
        /// </summary>
        public const string Progressive = nameof(Progressive);

        public string BeginDracula { get; }
        public string Dracula { get; }
        public string EndDracula { get; }
        public string BeginFrank { get; }
        public string Frank { get; }
        public string EndFrank { get; }
        public string BeginWolfMan { get; }
        public string WolfMan { get; }
        public string EndWolfMan { get; }
        public string BeginCleo { get; }
        public string Cleo { get; }
        public string EndCleo { get; }
        public string BeginHunter { get; }
        public string Hunter { get; }
        public string EndHunter { get; }

        /// <summary>
        /// Each convention is read once here, and the get-only properties keep those strings. A
        /// convention whose values change afterwards is not reflected in this object.
        /// </summary>
        public Slot276GameStateMachineStates(ISlot276CharacterNameConvention draculaNameConvention, 
            ISlot276CharacterNameConvention frankNameConvention, 
            ISlot276CharacterNameConvention wolfManNameConvention, 
            ISlot276CharacterNameConvention cleoNameConvention, 
            ISlot276CharacterNameConvention hunterNameConvention)
        {
            BeginDracula = draculaNameConvention.BeginCharacterState;
            Dracula = draculaNameConvention.CharacterState;
            EndDracula = draculaNameConvention.EndCharacterState;

            BeginFrank = frankNameConvention.BeginCharacterState;
            Frank = frankNameConvention.CharacterState;
            EndFrank = frankNameConvention.EndCharacterState;

            BeginWolfMan = wolfManNameConvention.BeginCharacterState;
            WolfMan = wolfManNameConvention.CharacterState;
            EndWolfMan = wolfManNameConvention.EndCharacterState;

            BeginCleo = cleoNameConvention.BeginCharacterState;
            Cleo = cleoNameConvention.CharacterState;
            EndCleo = cleoNameConvention.EndCharacterState;

            BeginHunter = hunterNameConvention.BeginCharacterState;
            Hunter = hunterNameConvention.CharacterState;
            EndHunter = hunterNameConvention.EndCharacterState;
        }
    }

    public class Slot276GameStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse> where TResponse : SpinResponse
    {
        public Slot276GameStateMachineBehavior(ResponseHolder<TResponse> responseHolder) : base(responseHolder)
        {
        }

        public override StateMachineBehavior BehaviorType => StateMachineBehavior.Custom;

        /// <summary>
        /// 해당 Behavior 에 필요한 다른 Behavior 나열
        /// </summary>
        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.Regular;
            yield return StateMachineBehavior.ExtraWin;
        }

        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
            // OnState is used here instead of AddResponseState, so the subscriptions attach to the
            // Scatter and EndOfFreeSpins states named by the base state set. Entering either one
            // sends the held response as an event.
            builder.OnState(nameof(SlotState.Scatter))
                   .SubscribeOnEntered(() => base.SendResponseEvent(stm));

            builder.OnState(nameof(SlotState.EndOfFreeSpins))
                .SubscribeOnEntered(() => base.SendResponseEvent(stm));
        }

        /// <summary>
        /// Left empty, so this behavior adds entry handlers only and no routes.
        /// </summary>
        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
        }
    }
}
