/*
 * Keeps the shown slot engine, the free-spin counter panel and the multiplier indicators in step
 * with the game mode. An UpdateMode message maps the free-spin mode id to an engine index and
 * switches to it. Recovery into free spins at startup fills the regular reels with random low
 * icons and restores the right engine. Entering EndOfFreeSpins stops anticipation and switches to
 * the next game feature. Initialize must run before Subscribe delivers events, because the
 * handlers use the switcher and the indicator list that Initialize creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.FreeSpins;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Regular;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot240.FreeSpins;
using TelmeRia.Slot.Slot.Slot273.FreeSpins;
using TelmeRia.Slot.Slot.Slot273.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot283.Animations;
using TelmeRia.Slot.Slot.Slot283.MultiplierIndicator;
using Monosyne.Events;
using Monosyne.Scene.V3;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot283
{
    class Slot283SwitcherComponent : SlotComponent,
        IListener<UpdateMode>,
        IListener<Slot283BonusScreenLoadedEvent>
    {
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private readonly Func<Slot273SlotSwitcher> _switcherBuilder;
        private readonly IEventAggregator _eventAggregator;
        private readonly Core.ReelNetAPI.IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot273RegularConfig _regularConfig;
        private readonly Slot273FreeSpinsConfig _freeSpinConfig;
        private readonly Slot273FreeSpinsCounterSwitchController _freeSpinsCounterSwitchController;
        private readonly ISlotMultiplierIndicatorStateSwitcher _multiplierSwitcher;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly IInitialReelsSetter _reelsSetter;
        private readonly IMultiReelEngine _multiReelEngine;
        private readonly IAnticipatorActivatorProvider _anticipatorActivatorProvider;
        private readonly Slot283BeforeBonusAnimationController _beforeBonusAnimation;
        private readonly Slot283SubstituteConfig _substituteConfig;
        /// <summary>
        /// Stays null until Initialize builds it through the injected factory.
        /// </summary>
        private ISlotSwitcher _slotSwitcher;
        /// <summary>
        /// Every scene node with id "MultipliersIndicator". The whole list is handed to the
        /// multiplier switcher on each update.
        /// </summary>
        private List<AbstractNode> _multiplierIndicatorsObjectList;

        /// <summary>
        /// Index of the regular engine. It selects both the reel engine and the response's
        /// game-zone lookups.
        /// </summary>
        private int RegularEngineIndex => _regularConfig.RegularEngineIndex;

        public Slot283SwitcherComponent(
            IGameStateMachine<SpinResponse> stateMachine,
            Func<Slot273SlotSwitcher> switcherBuilder,
            IEventAggregator eventAggregator,
            Core.ReelNetAPI.IResponseProvider<SpinResponse> responseProvider,
            Slot273RegularConfig regularConfig,
            Slot273FreeSpinsConfig freeSpinConfig,
            Slot273FreeSpinsCounterSwitchController freeSpinsCounterSwitchController,
            ISlotMultiplierIndicatorStateSwitcher multiplierSwitcher,
            ISlotSceneProvider slotSceneProvider,
            IInitialReelsSetter reelsSetter,
            IMultiReelEngine multiReelEngine,
            IAnticipatorActivatorProvider anticipatorActivatorProvider,
            Slot283BeforeBonusAnimationController beforeBonusAnimation,
            Slot283SubstituteConfig substituteConfig)
        {
            _stateMachine = stateMachine;
            _switcherBuilder = switcherBuilder;
            _eventAggregator = eventAggregator;
            _responseProvider = responseProvider;
            _regularConfig = regularConfig;
            _freeSpinConfig = freeSpinConfig;
            _freeSpinsCounterSwitchController = freeSpinsCounterSwitchController;
            _multiplierSwitcher = multiplierSwitcher;
            _slotSceneProvider = slotSceneProvider;
            _reelsSetter = reelsSetter;
            _multiReelEngine = multiReelEngine;
            _anticipatorActivatorProvider = anticipatorActivatorProvider;
            _beforeBonusAnimation = beforeBonusAnimation;
            _substituteConfig = substituteConfig;
        }

        public override void Initialize()
        {
            base.Initialize();
            _slotSwitcher = CreateSlotSwitcher();
            // The nodes are looked up once, so indicator nodes added to the scene later are not
            // included.
            _multiplierIndicatorsObjectList = _slotSceneProvider.SlotScene.FindAllById<AbstractNode>("MultipliersIndicator");
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // Each handler attached here is detached in Unsubscribe using the same method group,
            // which keeps the two methods symmetric.
            _stateMachine.GetInitToFreeSpinRecovery().Triggered += OnInitFreeSpinsRecovery;
            _stateMachine.GetResponseState("EndOfFreeSpins").Entered += OnFreeSpinsEnd;
            _eventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            base.Unsubscribe();
            _stateMachine.GetInitToFreeSpinRecovery().Triggered -= OnInitFreeSpinsRecovery;
            _stateMachine.GetResponseState("EndOfFreeSpins").Entered -= OnFreeSpinsEnd;
            _eventAggregator.RemoveListener(this);
        }


        private ISlotSwitcher CreateSlotSwitcher()
        {
            var switcher = _switcherBuilder();
            switcher.Initialize();
            return switcher;
        }

        /// <summary>
        /// Example: if FreeSpinsIndexMapping maps mode id 2 to 5, both the switcher and the counter
        /// panel go to 5. The indicators then take freeSpinModeId from the current response, not
        /// from the message.
        /// </summary>
        public void Handle(UpdateMode message)
        {
            var freeSpinModeId = message.FreeSpinModeId;
            var freeSpinEngineIndex = MapFreeSpinEngineIndex(freeSpinModeId);
            _slotSwitcher.Switch(freeSpinEngineIndex);
            _freeSpinsCounterSwitchController.SetPanelState(freeSpinEngineIndex);
            SetMultiplierIndicator();
        }

        /// <summary>
        /// Plain indexer into the configured mapping, with no fallback for a mode id that the
        /// mapping does not cover.
        /// </summary>
        private int MapFreeSpinEngineIndex(int index)
        {
            return _freeSpinConfig.FreeSpinsIndexMapping[index];
        }

        private void OnFreeSpinsEnd()
        {
            // The next game-zone feature is used unmapped for both the panel and the switch,
            // unlike the free-spin path, which maps through the config. Anticipation is stopped
            // before the switch.
            var nextGameFeature = _responseProvider.Current.GetNextGameZoneFeature(RegularEngineIndex);
            _freeSpinsCounterSwitchController.SetPanelState(nextGameFeature);
            TurnAnticipationOff();
            _slotSwitcher.Switch(nextGameFeature);
        }

        private void OnInitFreeSpinsRecovery(Event obj)
        {
            var reelEngine = _multiReelEngine.ReelEngines[RegularEngineIndex];
            // LINQ First and Last throw on an empty LowIcons list. The list order decides which
            // ids become the lower and upper bounds passed to SetRandom.
            var firstIconId = _substituteConfig.LowIcons.First();
            var lastIconId = _substituteConfig.LowIcons.Last();
            _reelsSetter.SetRandom(reelEngine, firstIconId, lastIconId);

            var gameFeature = _responseProvider.Current.GetActiveGameZone(RegularEngineIndex);
            // The panel always gets the mapped index. The switcher gets it only when the response
            // still has free spins. Example: zone 1 maps to 3 and FreeSpins.Count is 0, so the
            // panel shows 3 and the switcher goes to 1.
            var freeSpinEngineIndex = MapFreeSpinEngineIndex(gameFeature);

            _freeSpinsCounterSwitchController.SetPanelState(freeSpinEngineIndex);
            if (_responseProvider.Current.FreeSpins.Count > 0)
                gameFeature = freeSpinEngineIndex;
            _slotSwitcher.Switch(gameFeature);
            SetMultiplierIndicator();
        }

        private void SetMultiplierIndicator()
        {
            _multiplierSwitcher.SwitchIndicatorState(_multiplierIndicatorsObjectList, _responseProvider.Current.freeSpinModeId);
        }

        private void TurnAnticipationOff()
        {
            // The loop bound comes from the first reel engine's ReelCount. Only the first
            // anticipator activator is stopped, and First() throws if either collection is empty.
            for (var reelIndex = 0; reelIndex < _multiReelEngine.ReelEngines.First().ReelConfig.ReelCount; reelIndex++)
            {
                _anticipatorActivatorProvider.AnticipatorActivator.First().Stop(reelIndex);
            }
        }

        /// <summary>
        /// Puts the before-bonus animation objects back once the bonus screen has loaded.
        /// </summary>
        public void Handle(Slot283BonusScreenLoadedEvent message)
        {
            _beforeBonusAnimation.ResetObjects();
        }
    }
}
