/*
 * Builds the free-spins stop animation, where all active reel engines stop in parallel rather than
 * in series. First it finds, for each of five reels, the largest landing delay any animator
 * reports across all active engines. It passes that same delay table to every engine's
 * Slot153SlotStopAction, so a given reel waits equally long on every engine.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot153.Animations.Actions;
using TelmeRia.Slot.SlotCommon.Slot153;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot153.Animations
{
    internal class Slot153FreeSpinsAnimationComponent : MultiEngineFreeSpinAnimationComponent
    {
        private readonly Slot153Config _slotConfig;
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot153FreeSpinsAnimationComponent(
            Slot153Config slotConfig,
            IList<ILandingAnimator> landingAnimators)
        {
            _slotConfig = slotConfig;
            _landingAnimators = landingAnimators;
        }

        /// <summary>
        /// Inactive engines are skipped both when gathering delays and when creating actions. For
        /// example, if animators report 0 and 200 for reel 2 on engine 0 and 300 on engine 1,
        /// maxDelays[2] becomes 300 for both engines. If no engine is active, an
        /// EmptyIntervalAction of length 0 is returned.
        /// </summary>
        private AbstractIntervalAction CreateAnticipationAllEnginesParallelAction(
            IReadOnlyList<ReelEngine> engines, ReadOnlyCollection<IGameConfig> gameConfigs, int reelCount, Func<int, int[], AbstractIntervalAction> singleEngineFunc)
        {
            var maxDelays = new int[reelCount];
            var actions = new List<AbstractIntervalAction>();
            for (int i = 0; i < engines.Count; i++)
            {
                if (!engines[i].Active)
                {
                    continue;
                }

                for (int reel = 0; reel < reelCount; reel++)
                {
                    // Max throws on an empty sequence, so at least one landing animator must be
                    // present. Stored delays never drop below zero because the array starts at 0.
                    var delay = _landingAnimators.Max(x => x.GetDelayForReel(i, reel));
                    if (delay > maxDelays[reel])
                    {
                        maxDelays[reel] = delay;
                    }
                }
            }

            for (int i = 0; i < engines.Count; i++)
            {
                if (!engines[i].Active)
                {
                    continue;
                }

                actions.Add(singleEngineFunc(i, maxDelays));
            }

            return actions.Count > 0 ? new ParallelInterval(actions) : new EmptyIntervalAction(0);
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig,
            IReelSoundModel soundModel)
        {
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            // Unlike the bonus and regular stops, this uses the free-spin config, no custom time
            // scale and no anticipation sound.
            return CreateAnticipationAllEnginesParallelAction(_reelEngines, _gameConfigs, 5, (i, delays) => new Slot153SlotStopAction(
                    i,
                    _reelEngines[i],
                    _responseHolder.SubViewReels[i],
                    _gameConfigs[i].FreeSpinConfig,
                    _gameConfigs[i].AnticipationConfig,
                    soundModel,
                    MachineEnvironment.AnticipatorActivator[i],
                    _landingAnimators,
                    withCustomTimeScale: false,
                    _slotConfig,
                    null,
                    delays));
        }
    }
}
