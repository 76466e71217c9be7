/*
 * Builds the action chains for buying a card in the market and for updating a feature counter
 * afterwards, using the particle provider for the flights between nodes. GetStartBuyAction plays
 * the card's buy button animation, its feature accumulate animation and a particle flight from the
 * card to the featured holder all at once. GetFeatureUpdateAction chains a panel state, a sound
 * with a particle flight from the holder to the feature, a count update and the feature's win
 * animation.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot199.Models;
using Monosyne.Scene.V3;
using Monosyne.Actions.Interval;
using Monosyne.Actions;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot199.AnimationProviders
{
    internal class Slot199MarketAnimationProvider
    {
        /// <summary>
        /// Builds every particle flight in this class, always with the "show" and "empty" state
        /// names.
        /// </summary>
        private readonly IParticleAnimationProvider _particleAnimationProvider;

        public Slot199MarketAnimationProvider(IParticleAnimationProvider particleAnimationProvider)
        {
            _particleAnimationProvider = particleAnimationProvider;
        }

        public AbstractIntervalAction GetStartBuyAction(CardViewModel cardViewModel, ControlNode particleObject, AbstractNode featuredHolder)
        { 
            // The card's root node is the flight's start and the featured holder its target, the
            // reverse of the flight in GetFeatureUpdateAction.
            AbstractIntervalAction flyAction = _particleAnimationProvider.GetParticleFlyAnimation(cardViewModel.RootObject,particleObject, featuredHolder,"show", "empty" );
            return new ParallelInterval(new List<AbstractIntervalAction>
            {
                cardViewModel.GetButtonBuyAction(),
                cardViewModel.GetFeatureAccumulateAction(),
                flyAction
            });
        }
        
        public AbstractIntervalAction GetFeatureUpdateAction(FeatureStatusPanelViewModel featureStatusPanelViewModel, FeatureViewModel featureViewModel, ControlNode particleObject, AbstractNode featuredHolder, ControlNode soundComponent, int count, string featureAppearState)
        {
            // A missing panel state becomes an empty action, so the sequence goes straight on to
            // the particle flight.
            var actions = new List<AbstractIntervalAction> { featureStatusPanelViewModel.GetActionByName(featureAppearState) ?? new EmptyIntervalAction() };

            // "default" resets the sound node at build time; "play" is posted only when the
            // sequence reaches the particle step.
            soundComponent.PostStateMachineEvent("default");
            var soundAction = new FuncIntervalAction(() =>
            {
                soundComponent.PostStateMachineEvent("play");
            });
            
            AbstractIntervalAction flyAction = _particleAnimationProvider.GetParticleFlyAnimation(featuredHolder,particleObject, featureViewModel.Root,"show", "empty" );
            // The sound fires at the start of the flight, which runs from the featured holder to
            // the feature's root.
            var  particleFlyAction = new ParallelInterval(soundAction, flyAction);
            actions.Add(particleFlyAction);
            
            // The count is set only when this step runs, not when the action is built.
            var updateAction = new FuncIntervalAction(() => { featureViewModel.SetCount(count);});
            actions.Add(updateAction);

            // A feature without a win action gets an empty step here.
            AbstractIntervalAction eventAction = featureViewModel.GetWinAction() ?? new EmptyIntervalAction();
            var secondBatchParallelAction = new ParallelInterval(new List<AbstractIntervalAction> { eventAction, updateAction });
            actions.Add(secondBatchParallelAction);
            
            return new SequenceInterval(actions);
        }
    }
}
