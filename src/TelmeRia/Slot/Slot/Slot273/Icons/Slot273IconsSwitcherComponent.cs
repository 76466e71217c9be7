/*
 * Picks the icon set each reel engine shows from the current feature bet. On game init and on four
 * free-spin transitions, it asks the calculator for the reels matching FeatureBetId. The result
 * goes to the switcher for the engine of the next game zone. The engine index comes from the
 * response's next game-zone feature for the regular engine, remapped through the free-spins
 * mapping while free spins are pending.
 */
using System;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.FreeSpins;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Regular;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.Slot.Slot273.FeatureBet;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot273.Icons
{
    internal class Slot273IconsSwitcherComponent : SlotComponent
    {
        private readonly Slot273IconsCalculator _iconsCalculator;
        private readonly Slot273IconsSwitcher _iconsSwitcher;
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private readonly FeatureBetFeatureManager _betManager;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot273RegularConfig _regularConfig;
        private readonly Slot273FreeSpinsConfig _freeSpinsConfig;

        /// <summary>
        /// Engine index read from the regular config and passed to GetNextGameZoneFeature.
        /// </summary>
        private int RegularEngineIndex => _regularConfig.RegularEngineIndex;

        public Slot273IconsSwitcherComponent(
            Slot273IconsCalculator iconsCalculator, 
            Slot273IconsSwitcher iconsSwitcher, 
            IGameStateMachine<SpinResponse> stateMachine,
            FeatureBetFeatureManager betManager,
            IResponseProvider<SpinResponse> responseProvider,
            Slot273RegularConfig regularConfig,
            Slot273FreeSpinsConfig freeSpinsConfig)
        {
            _iconsCalculator = iconsCalculator;
            _iconsSwitcher = iconsSwitcher;
            _stateMachine = stateMachine;
            _betManager = betManager;
            _responseProvider = responseProvider;
            _regularConfig = regularConfig;
            _freeSpinsConfig = freeSpinsConfig;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _stateMachine.GetInitGame().Entered += OnEntered;
            // Ending free spins, to idle or to a big or mega win, and beginning them all share one
            // handler, so icons follow every switch in or out of free spins.
            _stateMachine.GetEndFreeSpinToIdle().Triggered += OnFreeSpinsStateChanged;
            _stateMachine.GetEndOfFreeSpinsToBigWin().Triggered += OnFreeSpinsStateChanged;
            _stateMachine.GetEndOfFreeSpinsToMegaWin().Triggered += OnFreeSpinsStateChanged;
            _stateMachine.GetBeginFreeSpinToFreeSpin().Triggered += OnFreeSpinsStateChanged;
        }

        public override void Unsubscribe()
        {
            _stateMachine.GetInitGame().Entered -= OnEntered;
            _stateMachine.GetEndFreeSpinToIdle().Triggered -= OnFreeSpinsStateChanged;
            _stateMachine.GetEndOfFreeSpinsToBigWin().Triggered -= OnFreeSpinsStateChanged;
            _stateMachine.GetEndOfFreeSpinsToMegaWin().Triggered -= OnFreeSpinsStateChanged;
            _stateMachine.GetBeginFreeSpinToFreeSpin().Triggered -= OnFreeSpinsStateChanged;
            base.Unsubscribe();
        }

        private void OnFreeSpinsStateChanged(Monosyne.Events.Event obj)
        {
            UpdateCurrentIcons();
        }

        private void OnEntered()
        {
            UpdateCurrentIcons();
        }

        private void UpdateCurrentIcons()
        {
            // Reads the bet id at the moment of the event, so a selection made earlier takes
            // effect from the next transition.
            var featureBetId = _betManager.FeatureBetId;
            var currentIcons = _iconsCalculator.CalculateActualReels(featureBetId);
            var engineIndex = GetNextReelEngineIndex();
            _iconsSwitcher.SetCurrentIconsForEngine(engineIndex, currentIcons);
        }

        private int GetNextReelEngineIndex()
        {
            // For example, a feature index of 1 with pending free spins and a mapping of 1 to 3
            // gives engine 3; without free spins it stays 1. While free spins are pending, the
            // index must be a key of FreeSpinsIndexMapping.
            var featureIndex = _responseProvider.Current.GetNextGameZoneFeature(RegularEngineIndex);
            if (_responseProvider.Current.FreeSpins.Count > 0)
            {
                featureIndex = _freeSpinsConfig.FreeSpinsIndexMapping[featureIndex];
            }
            return featureIndex;
        }
    }
}
