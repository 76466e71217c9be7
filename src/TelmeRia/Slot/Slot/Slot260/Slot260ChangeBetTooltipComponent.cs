/*
 * Shows a tooltip after a bet change when the current response still holds explosive icons that
 * have not exploded for the bet that was active before the change. The bet id is first read in
 * Initialize and stored in _previousBetId. Each BetChanged message compares that stored id with
 * the feature manager's current one and then overwrites it, so Initialize has to run before any
 * message arrives. Subscribe and Unsubscribe add and remove this component as a BetChanged
 * listener on the event aggregator.
 */
using System;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot260.ExplosiveIcons;
using Monosyne.Components;
using Monosyne.Ext;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot260
{
    public class Slot260ChangeBetTooltipComponent : SlotComponent, IListener<BetChanged>
    {
        /// <summary>
        /// The tooltip node is not looked up when the component is built. The "bet_change_tooltip"
        /// search runs on the first access to Value, which is the first time the tooltip is shown,
        /// so the slot scene must be loaded by then.
        /// </summary>
        private readonly Lazy<GameComponent> _tooltipView;
        private readonly IEventAggregator _eventAggregator;
        private readonly GameFeatureManager _featureManager;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot260ExplosiveFeatureProvider _explosiveFeatureProvider;
        
        /// <summary>
        /// Holds the bet id that was in effect before the latest change. The icon query uses this
        /// old id, not the new bet.
        /// </summary>
        private int _previousBetId;

        public Slot260ChangeBetTooltipComponent(IEventAggregator eventAggregator, ISlotSceneProvider sceneProvider,
            GameFeatureManager featureManager, IResponseProvider<SpinResponse> responseProvider,
            Slot260ExplosiveFeatureProvider explosiveFeatureProvider)
        {
            _eventAggregator = eventAggregator;
            _featureManager = featureManager;
            _responseProvider = responseProvider;
            _explosiveFeatureProvider = explosiveFeatureProvider;
            
            _tooltipView = new Lazy<GameComponent>(() => 
                sceneProvider.SlotScene.FindById("bet_change_tooltip"));
        }


        public override void Initialize()
        {
            base.Initialize();
            
            _previousBetId = _featureManager.BetId;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            
            _eventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            _eventAggregator.RemoveListener(this);

            base.Unsubscribe();
        }

        public void Handle(BetChanged message)
        {
            // A BetChanged message that leaves the bet id unchanged is ignored. The stored id
            // already matches, so skipping the update below loses nothing.
            if (_previousBetId == _featureManager.BetId)
                return;

            // Pairs the current spin response with the old bet id, so the check is about icons
            // that are still pending on the bet being left.
            var icons = _explosiveFeatureProvider
                .GetExplosiveIconsWithoutExploded(_responseProvider.Current, _previousBetId);
            
            // IsNullOrEmpty treats a null list the same as an empty one, so neither case shows the
            // tooltip.
            if(!icons.Icons.IsNullOrEmpty())
            {
                _tooltipView.Value.PostStateMachineEvent("show");
            }

            // The id is updated whether or not the tooltip was shown. Without this, the next
            // change would be checked against a stale bet.
            _previousBetId = _featureManager.BetId;
        }
    }
}
