/*
 * During Initialize, after base.Initialize, hands the game state machine to each injected
 * transition controller. Each controller then looks up its transition and attaches its animation
 * factory.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Slot.Components;

namespace TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions
{
    public class TransitionComponent : SlotComponent
    {
        private readonly IGameStateMachine _stm;
        private readonly IEnumerable<ITransitionController> _transitionControllers;

        public TransitionComponent(IGameStateMachine stm, IEnumerable<ITransitionController> transitionControllers)
        {
            _stm = stm;
            _transitionControllers = transitionControllers;
        }

        public override void Initialize()
        {
            base.Initialize();

            foreach (ITransitionController transitionController in _transitionControllers)
            {
                transitionController.SetTransitionAction(_stm);
            }
        }
    }
}
