/*
 * Fills the progress panels once, when the game state machine first enters the InitGame state. It
 * uses the bet id that is current at that moment. Later bet changes are handled by
 * Slot276ProgressiveByBetComponent.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Components;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot276.Progressive
{
    public class Slot276ProgressiveInitComponent : SlotComponent
    {
        private readonly BaseState _initGame;
        private readonly GameFeatureManager _featureManager;
        private readonly Slot276ProgressiveByBetController _progressiveByBetController;

        public Slot276ProgressiveInitComponent(
            IGameStateMachine stm,
            GameFeatureManager featureManager,
            Slot276ProgressiveByBetController progressiveByBetController)
        {
            _featureManager = featureManager;
            _progressiveByBetController = progressiveByBetController;
            _initGame = stm.GetState<BaseState>("InitGame");
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _initGame.Entered += UpdateProgress;
        }

        public override void Unsubscribe()
        {
            _initGame.Entered -= UpdateProgress;
            base.Unsubscribe();
        }

        private void UpdateProgress()
        {
            // The handler detaches itself before doing any work, so later re-entries into InitGame
            // do not reapply the progress. Detaching again in Unsubscribe is harmless, because
            // removing a handler that is no longer attached has no effect.
            _initGame.Entered -= UpdateProgress;
            _progressiveByBetController.UpdateProgress(_featureManager.BetId);
        }
    }
}
