/*
 * Connects the market panel and popup to the game flow. Initialize builds both controllers from
 * the "market_panel" node and the config, then hands the panel the "particle_0" control found
 * under "fly_icons_holder". Entering the request state sets the panel touch state to true. On
 * Stop, the touch state is reset to false only outside respins and free spins. Panel values are
 * shown only when the response contains none of the card icons. Both controllers are disposed with
 * the component.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.API;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Shared.Slot.SlotCommon.Slot199;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot199.AnimationProviders;
using TelmeRia.Slot.Slot.Slot199.Controllers;
using TelmeRia.Slot.SlotMarket;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration.SoundSystem;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot199.Components
{
    class Slot199MarketComponent : SlotComponent
    {
        readonly ISlotMarketRequestHelper _marketRequestDataProviderComponent;
        readonly IMarketDataProviderComponent _marketDataProviderComponent;
        readonly IMarketFeaturesConfig _marketFeaturesConfig;
        readonly IParticleAnimationProvider _particleAnimationProvider;
        readonly IMarketPanelAnimationProvider _marketPanelAnimationProvider;
        readonly Slot199RegularConfig _regularConfig;
        /// <summary>
        /// The card icon ids are the sun icons followed by the feature icons, copied once into an
        /// array when the component is constructed.
        /// </summary>
        readonly int[] _cardsIcons;
        
        Slot199MarketPanelController _marketPanelController;
        Slot199MarketPopupController _marketPopupController;

        public Slot199MarketComponent(ISlotMarketRequestHelper marketRequestDataProviderComponent,
            IMarketDataProviderComponent marketDataProviderComponent,
            Slot199Config baseConfig, 
            IParticleAnimationProvider particleAnimationProvider,
            IMarketPanelAnimationProvider marketPanelAnimationProvider)
        {
            _marketRequestDataProviderComponent = marketRequestDataProviderComponent;
            _marketDataProviderComponent = marketDataProviderComponent;
            // The same config object serves as the market feature config and as the source of the
            // regular config.
            _marketFeaturesConfig = baseConfig;
            _regularConfig = baseConfig.Regular;
            _particleAnimationProvider = particleAnimationProvider;
            _marketPanelAnimationProvider = marketPanelAnimationProvider;

            var cardsIcons = new List<int>();
            cardsIcons.AddRange(_regularConfig.SunsIcons);
            cardsIcons.AddRange(_regularConfig.FeaturesIcons);

            _cardsIcons = cardsIcons.ToArray();
        }
        
        public override void Subscribe()
        {
            base.Subscribe();
            // Both handlers use _marketPanelController without a null check, so Initialize must
            // run before the first request or stop.
            GameStateMachine.MakeRequest.Entering += OnSpinStarted;
            GameStateMachine.Stop.Entered += OnSpinEnded;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.Entering -= OnSpinStarted;
                GameStateMachine.Stop.Entered -= OnSpinEnded;
            }

            base.Unsubscribe();
        }

        void OnSpinStarted()
        {
            _marketPanelController.SetPanelTouchState(true);
        }

        void OnSpinEnded()
        {
            // Any sun or feature icon in the response counts as a rewarded card.
            bool areRewardedCardsPresent = CurrentResponse.FindIcons(_cardsIcons).Count > 0;
            
            if (CurrentResponse.ReSpinCount == 0 && CurrentResponse.CurrentFreeSpins == 0)
            {
                _marketPanelController.SetPanelTouchState(false);
            }

            // When card icons are present, the panel values are not shown here.
            if (!areRewardedCardsPresent)
            {
                _marketPanelController.ShowPanelValues();
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            var panelControlNode = MachineEnvironment.SlotScene.FindById<ControlNode>("market_panel");
            var marketPanelViewModel = new Slot199MarketPanelViewModel(panelControlNode);
            _marketPanelController = new Slot199MarketPanelController(marketPanelViewModel,
                MachineEnvironment.EventAggregator,
                MachineEnvironment.Game.FramePulse, _regularConfig, _marketFeaturesConfig, _marketPanelAnimationProvider, _particleAnimationProvider);

            // The popup controller gets the request helper, the data provider, the environment,
            // the feature config and the particle provider.
            _marketPopupController = new Slot199MarketPopupController(_marketRequestDataProviderComponent,
                _marketDataProviderComponent,
                MachineEnvironment, _marketFeaturesConfig, _particleAnimationProvider);
            var particleHolderNode = MachineEnvironment.SlotScene.FindById<AbstractNode>("fly_icons_holder");
            var particleControl = particleHolderNode.FindById<ControlNode>("particle_0");
            // Init is called after both controllers exist, with the particle control found under
            // the holder node.
            _marketPanelController.Init(particleControl);
        }

        public override void Dispose()
        {
            _marketPanelController?.Dispose();
            _marketPopupController?.Dispose();
            base.Dispose();
        }
    }
}
