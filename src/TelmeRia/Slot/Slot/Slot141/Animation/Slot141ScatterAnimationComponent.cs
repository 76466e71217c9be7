/*
 * Supplies the scatter-spin stop and scatter-line animations for a multi-engine slot. The stop
 * step prepares the shared landing animators from the Stop state's response, then chains one
 * Slot141SlotStopAction per engine through MultiEngineUtils' series helper, using the same
 * arguments as the regular-spin component. The line step gathers each engine's current spin config
 * and builds one Slot141ScatterLineAction for all engines, passing the regular win and start-spin
 * sounds.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.SharedAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot141.WildReel;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot141.Animation
{
    internal class Slot141ScatterAnimationComponent : MultiEngineScatterAnimationComponent
    {
        private readonly Slot141Config _slotConfig;
        private readonly IMultiIconsJackpotHelper _jackpotHelper;
        private readonly IReelFinder _reelFinder;
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot141ScatterAnimationComponent(Slot141Config slotConfig,
            IMultiIconsJackpotHelper jackpotHelper,
            IReelFinder reelFinder,
            IList<ILandingAnimator> landingAnimators)
        {
            _slotConfig = slotConfig;
            _jackpotHelper = jackpotHelper;
            _reelFinder = reelFinder;
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // Called ahead of building the stop actions, so the landing animators are prepared
            // from the Stop state's response first.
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

        protected override AbstractIntervalAction BuildScatterLineAnimation(SpinResponse response)
        {
            // Configs are resolved per engine through the slot state, in engine order, so they
            // line up with the indexes of the other per-engine lists.
            var spinConfigs = new List<ISpinConfig>();
            for (var i = 0; i < _reelEngines.Count; i++)
            {
                spinConfigs.Add(_slotState.GetSpinConfig(_gameConfigs[i]));
            }

            // GetRegularSoundModel is called twice, once for the win sound and once for the
            // start-spin sound; the slot params are passed on as well.
            return new Slot141ScatterLineAction(_reelEngines
                , _responseHolder.SubViewReels
                , _responseHolder.SubWinLines
                , _slotParams.MultiLineModels
                , _linesRenderObjects
                , spinConfigs
                , "repeated"
                , GetRegularSoundModel().GetWinSound()
                , GetRegularSoundModel().GetStartSpinSound()
                , _slotParams.Params);
        }
    }
}
