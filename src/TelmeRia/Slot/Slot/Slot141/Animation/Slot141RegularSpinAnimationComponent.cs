/*
 * Supplies the regular-spin stop and win-line animations for a multi-engine slot. The stop step
 * prepares the shared landing animators from the Stop state's response, then chains one
 * Slot141SlotStopAction per engine through MultiEngineUtils' series helper. Each stop action
 * receives the full engine list, its own index, the response holder, its config, the jackpot
 * helper, the reel finder and the landing animators. The line step collects the spin config for
 * every engine and passes everything to a single Slot141RegularSpinLineAction that covers all
 * engines.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot141.WildReel;
using Monosyne.Actions.Interval;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;

namespace TelmeRia.Slot.Slot.Slot141.Animation
{
    internal class Slot141RegularSpinAnimationComponent : MultiEngineRegularSpinAnimationComponent
    {
        private readonly Slot141Config _slotConfig;
        private readonly IMultiIconsJackpotHelper _jackpotHelper;
        private readonly IReelFinder _reelFinder;
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot141RegularSpinAnimationComponent(Slot141Config slotConfig,
            IMultiIconsJackpotHelper jackpotHelper,
            IReelFinder reelFinder,
            IList<ILandingAnimator> landingAnimators)
        {
            _slotConfig = slotConfig;
            _jackpotHelper = jackpotHelper;
            _reelFinder = reelFinder;
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateLineAnimation(SpinResponse response,
            IReelSoundModel soundModelFactory)
        {
            // Builds one config per engine, in engine order, resolved through the slot state
            // rather than read straight from the game config; the line action indexes configs by
            // the same engine index.
            var configs = new List<ISpinConfig>();
            for (var i = 0; i < _reelEngines.Count; i++)
            {
                configs.Add(_slotState.GetSpinConfig(_gameConfigs[i]));
            }

            // The "repeated" string is passed through as the line action's animation name.
            return new Slot141RegularSpinLineAction(_reelEngines
                , _responseHolder.SubViewReels
                , _responseHolder.SubWinLines
                , _slotParams.MultiLineModels
                , _linesRenderObjects
                , configs
                , "repeated"
                , _multiWildsIndexes
                , _multiBonusIndexes
                , _multiScattersIndexes
                , soundModelFactory.GetWinSound());
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // Called before the stop actions are built, so the landing animators already hold the
            // Stop state's response.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines,
                _gameConfigs,
                i => new Slot141SlotStopAction(
                    _reelEngines,
                    i,
                    _responseHolder,
                    _responseHolder.SubViewReels[i]
                    , _slotState.GetSpinConfig(_gameConfigs[i])
                    , _gameConfigs[i].AnticipationConfig
                    , GetRegularSoundModel()
                    , MachineEnvironment.AnticipatorActivator[i],
                    _slotConfig,
                    _jackpotHelper,
                    _reelFinder,
                    _landingAnimators));
        }
    }
}
