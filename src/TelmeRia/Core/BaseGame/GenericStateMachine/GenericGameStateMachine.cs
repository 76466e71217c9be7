/*
 * Assembles a game state machine from a set of behaviors that all write into one state holder and
 * one transition holder, then starts it at the InitGame state. Construction first rejects
 * duplicate non-Custom behavior types. It applies Regular first, then applies in rounds every
 * remaining behavior whose required behaviors are all applied, and throws if a round finds none.
 * Afterwards, states and transitions are fetched from the holders by id or index. Dispose stops
 * Stm.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using Monosyne;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GenericStateMachine
{
    public class GenericGameStateMachine<TResponse>: GameStateMachineBase<TResponse>, IGameStateMachine<TResponse>, System.IDisposable
    where TResponse : SpinResponse
    {
        /// <summary>
        /// Shared across all behaviors: each behavior's builder writes into these holders, so later
        /// behaviors can find states and transitions that earlier ones added.
        /// </summary>
        private readonly IStateMachineStateHolder _stateHolder = new StateMachineStateHolder();
        private readonly IStateMachineTransitionHolder _transitionHolder = new StateMachineTransitionHolder();

        public GenericGameStateMachine(IFramePulse pulse,
            ResponseHolder<TResponse> responseHolder, IEnumerable<IStateMachineBehavior> behaviors)
            : base(pulse, responseHolder)
        {
            Initialize(behaviors);

            // Runs after Initialize; InitGame must have been added by one of the applied behaviors
            // for this lookup to succeed.
            Stm.InitialState = _stateHolder.GetState("InitGame");
        }

        private void Initialize(IEnumerable<IStateMachineBehavior> behaviors)
        {
            var behaviorList = behaviors.ToList();
            VerifyBehaviors(behaviorList);

            var appliedBehaviorList = new List<StateMachineBehavior>();

            // First throws InvalidOperationException when no Regular behavior is supplied. Regular
            // is applied unconditionally, without checking its own RequiredBehavior.
            var regularBehavior = behaviorList.First(i => i.BehaviorType == StateMachineBehavior.Regular);
            ApplyBehavior(regularBehavior);
            behaviorList.Remove(regularBehavior);
            appliedBehaviorList.Add(regularBehavior.BehaviorType);

            while (behaviorList.Count > 0)
            {
                // Candidates are snapshotted with ToList, so a behavior enabled by one applied in
                // this round waits for the next round. Example: Regular, ExtraWin (needs Regular),
                // Jackpot (needs Regular and ExtraWin) and a Custom needing ExtraWin. After
                // Regular, round one applies only ExtraWin; round two applies Jackpot and the
                // Custom, in input-list order.
                var behavior = behaviorList
                    .Where(x => x.RequiredBehavior.All(y => appliedBehaviorList.Contains(y))).ToList();

                // No candidate means a cycle or a required type that was never supplied; throwing
                // here stops the while loop from spinning forever.
                if (behavior.Count == 0)
                {
                    throw new System.InvalidOperationException("Unresolved StateMachineBehavior requirements found");
                }

                foreach (var behaviorItem in behavior)
                {
                    ApplyBehavior(behaviorItem);
                    appliedBehaviorList.Add(behaviorItem.BehaviorType);
                    behaviorList.Remove(behaviorItem);
                }
            }
        }

        public T GetState<T>(string id) where T : BaseState
        {
            // The cast throws InvalidCastException when the stored state is not a T.
            return (T) _stateHolder.GetState(id);
        }

        public T GetTransition<T>(string @from, string to) where T : AbstractTransition
        {
            return _transitionHolder.GetTransition<T>(from, to);
        }

        public ITransition GetTransition(TransitionIndex index)
        {
            return _transitionHolder.GetTransition(index);
        }
        
        public IState<TResponse> GetResponseState(string id)
        {
            return (IState<TResponse>) _stateHolder.GetState(id);
        }

        private void VerifyBehaviors(IEnumerable<IStateMachineBehavior> behaviors)
        {
            // Custom is excluded, so any number of Custom behaviors may be supplied. Example: two
            // ExtraWin behaviors give counts of 2 and 1 after Distinct, and the constructor
            // throws.
            var behaviorTypes =
                behaviors.Where(b => b.BehaviorType != StateMachineBehavior.Custom).Select(b => b.BehaviorType)
                    .ToList();
            var list = behaviorTypes.Distinct().ToList();

            if (behaviorTypes.Count != list.Count)
            {
                throw new System.InvalidOperationException("Duplicate non-Custom StateMachineBehavior types found");
            }
        }

        private void ApplyBehavior(IStateMachineBehavior behavior)
        {
            behavior.Apply(Stm, _stateHolder, _transitionHolder);
        }

        public void Dispose()
        {
            // Stopping the top-level state machine is the only cleanup done here.
            Stm.Stop();
        }
    }
}
