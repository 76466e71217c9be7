/*
 * Builds the free-spin stop and win-line animations for a multi-engine slot, one action per reel
 * engine. The shared landing animators are first given the response from the Stop state.
 * MultiEngineUtils then assembles both actions from per-engine factories, each reading the engine,
 * its reels or win lines, and its game config at the same index i.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using Monosyne.Actions.Interval;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;

namespace TelmeRia.Slot.Slot.Slot141.Animation
{
    internal class Slot141FreeSpinAnimationComponent : MultiEngineFreeSpinAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot141FreeSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response
            , ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            // Called before the stop actions are created, so the landing animators are already
            // prepared from the Stop state's response when the stops play.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            return MultiEngineUtils.CreateActicipationAllEnginesParallelAction(_reelEngines, _gameConfigs,
                i => new SlotStopAction(
                    _reelEngines[i]
                    , _responseHolder.SubViewReels[i]
                    , _gameConfigs[i].FreeSpinConfig
                    , _gameConfigs[i].AnticipationConfig
                    , soundModel
                    , MachineEnvironment.AnticipatorActivator[i]));
        }

        protected override AbstractIntervalAction BuildFreeSpinLineAction(SpinResponse r, ISpinConfig spinConfig)
        {
            // The spinConfig argument is not used; each engine takes its own FreeSpinConfig, and
            // every list indexed by i must hold an entry for each engine.
            return MultiEngineUtils.CreateActicipationAllEnginesParallelAction(_reelEngines, _gameConfigs,
                i => new FreeSpinLineAction(
                    _reelEngines[i]
                    , _responseHolder.SubWinLines[i]
                    , _slotParams.MultiLineModels[i]
                    , _linesRenderObjects[i]
                    , _gameConfigs[i].FreeSpinConfig
                    , MachineEnvironment.FreeSpinSoundModel.GetWinSound()));
        }
    }
}
