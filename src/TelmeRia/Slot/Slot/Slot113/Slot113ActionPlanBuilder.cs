/*
 * Builds the action sequence that stops the reels after an anticipated spin.
 * BuildStopAnticipatedSpinPlan chooses reel stop delays from the spin result and the config. It
 * hands the per-reel stopping to AnticipationSpinStop, then adds a pause and fades out the
 * start-spin sound. AnticipationSpinStop builds one flat SequenceInterval: for each reel a delay
 * and a stop, then per anticipation icon the actions that start or cancel its anticipation, and a
 * cleanup once the whole slot has stopped. Counters kept while the list is built decide, for each
 * icon, when anticipation starts, when it is cancelled and when the icon is dropped.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Slot.Slot94;
using Monosyne;
using Monosyne.Actions;
using ReelsEngine;
using System;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot113
{
    internal class Slot113ActionPlanBuilder : BaseActionPlanBuilder
    {
        private readonly Slot113Config _slotConfig;
        private readonly ResponseWrapper _responseWrapper;
        private readonly Slot113JackpotPanelComponent _jackpotPanelComponent;

        public Slot113ActionPlanBuilder(ReelEngine engine,
            ILineModel lineModel,
            IReelsLinesObject lineRenderer,
            string animationName,
            IList<IReelAnimationActivator> anticipatorActivator,
            IReelAnimationActivator wildActivator,
            IReelAnimationActivator featureActivator,
            List<IconDescr> wildIcons,
            IWildEnumerator wildEnumerator,
            Slot113Config slotConfig,
            ResponseWrapper responseWrapper,
            Slot113JackpotPanelComponent jackpotPanelComponent)
            : base(
                engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator,
                featureActivator, wildIcons, wildEnumerator)
        {
            _slotConfig = slotConfig;
            _responseWrapper = responseWrapper;
            _jackpotPanelComponent = jackpotPanelComponent;
        }

        public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(
            List<List<int>> viewReels,
            IAnticipationConfig config,
            ISpinConfig spinConfig,
            IReelSoundModel sounds)
        {
            var isRandomMultiplier = Slot113Helper.IsRandomMultiplierReceived(_responseWrapper.SpinResult);
            var randomMultiplierReelStopDelay = _slotConfig.RandomMultiplierReelStopDelay;
            var jackpotAnticipationReelStopDelay = _slotConfig.JackpotAnticipationReelStopDelay;
            // The extra pause applies only when the last reel shows a jackpot icon; otherwise the
            // empty action lasts zero. Example: the config default 500 becomes a 500 ms empty
            // action after the reels stop.
            var slotAfterStopDelay = Slot113Helper.IsJackpotIconOnLastReel(viewReels)
                ? _slotConfig.SlotAfterStopDelay
                : 0f;

            var actions = new List<AbstractIntervalAction>{
                AnticipationSpinStop(Engine,
                    viewReels,
                    config,
                    spinConfig,
                    anticipatorActivator,
                    sounds,
                    _jackpotPanelComponent.IsReelAnticipated,
                    isRandomMultiplier,
                    randomMultiplierReelStopDelay,
                    jackpotAnticipationReelStopDelay),
                new EmptyIntervalAction(0f)
                { DurationInMilliseconds = (int)Math.Round(slotAfterStopDelay)} };
            // The start-spin sound fades last, so it keeps playing through the stop sequence and
            // the pause.
            actions.Add(ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound()));
            return new SequenceInterval(actions);
        }

        /// <summary>
        /// Static, so every dependency comes in as a parameter. isReelAnticipated together with a
        /// jackpot icon on a reel makes the next reel wait longReelStopDelay. isRandomMultiplier
        /// replaces spinConfig.SpinStopDelay with fastReelStopDelay for the other reels.
        /// </summary>
        public static AbstractIntervalAction AnticipationSpinStop(
            ReelEngine engine,
            List<List<int>> viewReels,
            IAnticipationConfig config,
            ISpinConfig spinConfig,
            IList<IReelAnimationActivator> anticipatorActivators,
            IReelSoundModel sounds,
            Func<int,bool> isReelAnticipated,
            bool isRandomMultiplier,
            float fastReelStopDelay,
            float longReelStopDelay)
        {
            // The first anticipator activator is read as a composite. The first
            // AnticipateIconActivator among its wrapped activators highlights single icons;
            // iconActivator stays null when there is none, and the highlight step is then skipped.
            var compositeActivator = anticipatorActivators[0] as CompositeReelAnimationActivator;
            AnticipateIconActivator iconActivator = null;

            foreach (var activator in compositeActivator.WrapedActivators)
            {
                if (activator is AnticipateIconActivator)
                {
                    iconActivator = activator as AnticipateIconActivator;
                    break;
                }
            }

            // Per anticipation icon j: times counts how many of its listed reels have been
            // processed, anticipatorReels counts how many of those showed the icon, and dying
            // marks an icon that can no longer reach the win count and is skipped from then on.
            var times = new int[config.AnticipationIcons.Length];
            var anticipatorReels = new int[config.AnticipationIcons.Length];
            var dying = new bool[config.AnticipationIcons.Length];
            var actions = new List<AbstractIntervalAction>();
            var velocity = new Vector2D(0, config.AnticipatedSpinSpeed);
            // Restarts the reel stop sound on each ReelDirectionChange. It is subscribed by the
            // first action and removed by the last, so it only covers this plan.
            Action<int> playstop = (obj) =>
            {
                var reelStopSound = sounds.GetStopReelSound();
                if (reelStopSound != null)
                {
                    reelStopSound.Stop();
                    reelStopSound.Play();
                }
            };

            actions.Add(new FuncIntervalAction(() => { engine.ReelDirectionChange += playstop; }, true));

            var currentDelay = isRandomMultiplier ? fastReelStopDelay : spinConfig.SpinStopDelay;
            for (var i = 0; i < viewReels.Count; i++)
            {
                var closureReel = i;
                var iAction = actions.Count;
                // The delay before stopping reel i was chosen while handling reel i-1. iAction
                // keeps its index so the delay can be replaced below.
                actions.Add(ActionPlans.Delay(currentDelay));
                // Picks the delay before the next reel. Example with the config values from
                // BuildStopAnticipatedSpinPlan: if reel 1 is anticipated and shows a jackpot icon,
                // reel 2 waits 2500; with a random multiplier the other reels wait 200.
                if (isReelAnticipated(i) && Slot113Helper.IsJackpotIconOnReel(viewReels, i))
                {
                    currentDelay = longReelStopDelay;
                }
                else if (isRandomMultiplier)
                {
                    currentDelay = fastReelStopDelay;//максисмально быстро
                }
                else
                {
                    currentDelay = spinConfig.SpinStopDelay;
                }

                actions.Add(new FuncIntervalAction(() => engine.Stop(closureReel, viewReels[closureReel]), true));

                // Insertion point right after this reel's stop, so an anticipation start inserted
                // here runs before per-icon actions already appended for the same reel.
                var jAction = actions.Count;

                // Every icon is measured against MinIconsForWin[0], whatever its index j.
                for (var j = 0; j < config.AnticipationIcons.Length; j++)
                {
                    if (dying[j] || Array.IndexOf(config.AnticipationReels[j], i) == -1)
                    {
                        continue;
                    }

                    times[j]++;

                    var closureAnticipator = j;
                    // Uses the hit count from earlier reels only. Once an icon is one short of
                    // winning, each further listed reel gets ContinueDurationAnticipating as its
                    // delay, overriding the choice above. Example with MinIconsForWin[0] = 3:
                    // after two hits the next listed reel gets it.
                    if (anticipatorReels[closureAnticipator] >= config.MinIconsForWin[0] - 1)
                    {
                        actions[iAction] = ActionPlans.Delay(config.ContinueDurationAnticipating);
                    }

                    if (viewReels[i].Contains(config.AnticipationIcons[j]))
                    {
                        var jj = j;
                        anticipatorReels[closureAnticipator]++;

                        // Reached once per icon, on the hit that leaves it one short. After this
                        // reel stops, the icon's activator starts, the acceleration sound plays
                        // and every later reel changes to the anticipated speed over
                        // AcceleratedDuration.
                        if (anticipatorReels[closureAnticipator] == config.MinIconsForWin[0] - 1)
                        {
                            var anticipatesActivateList = new List<AbstractIntervalAction> {
                                ActionPlans.Spin.WaitForStopReel(engine, closureReel),
                                  new FuncIntervalAction(
                                      () => anticipatorActivators[jj]
                                          .Start(4, closureAnticipator, config.AnticipationIcons[closureAnticipator],
                                              config.AnticipationIcons[closureAnticipator]), true),
                                ActionPlans.Sounds.Play(sounds.GetReelAccelerationSound()),
                                new FuncIntervalAction(() =>
                                {
                                    for (var r = closureReel + 1; r < engine.ReelConfig.ReelCount; r++)
                                    {
                                        engine.ChangeVelocity(r, velocity, config.AcceleratedDuration);
                                    }
                                }, true)
                            };

                            actions.Insert(jAction, new SequenceInterval(anticipatesActivateList));
                        }
                        else
                        {
                            actions.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));
                        }
                        // Highlights the first occurrence of the icon on this reel and plays the
                        // anticipator sound for this reel and icon.
                        actions.Add(new FuncIntervalAction(() =>
                        {
                            if (iconActivator != null)
                            {
                                var reelIcons = viewReels[closureReel];
                                var icon = config.AnticipationIcons[closureAnticipator];
                                var pos = reelIcons.IndexOf(icon);
                                iconActivator.Start(closureReel, pos, icon, icon);
                            }
                            var sound = sounds.GetAnticipatorSound(closureReel, closureAnticipator);
                            if (sound != null)
                            {
                                sound.Play();
                            }
                        }, true));
                    }
                    else if (config.AnticipationReels[j].Length - times[j] + anticipatorReels[closureAnticipator] <
                             config.MinIconsForWin[0])
                    {
                        // With no hits nothing was started, so only the dying flag is set.
                        // Otherwise, once this reel stops, the acceleration sound stops, and the
                        // icon's activator and sounds stop on all its listed reels.
                        if (anticipatorReels[closureAnticipator] != 0)
                        {
                            actions.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));
                            actions.Add(ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound()));

                            var jj = j;
                            var isLose = anticipatorReels[j] < config.MinIconsForWin[0];
                            actions.Add(new FuncIntervalAction(() =>
                            {
                                for (var r = 0; r < config.AnticipationReels[closureAnticipator].Length; r++)
                                {
                                    if (isLose)
                                    {
                                        anticipatorActivators[jj].Stop(config.AnticipationReels[closureAnticipator][r],
                                            closureAnticipator, config.AnticipationIcons[closureAnticipator],
                                            closureAnticipator);
                                    }

                                    var sound = sounds.GetAnticipatorSound(config.AnticipationReels[closureAnticipator][r], closureAnticipator);

                                    if (sound != null)
                                    {
                                        sound.Stop();
                                    }
                                }
                            }, true));
                        }

                        dying[j] = true;
                    }
                }
            }

            // After every reel has stopped, all anticipator sounds stop. Each wrapped activator
            // except the icon highlighter is stopped on the reels listed for icon 0. Then the
            // acceleration sound stops and the direction-change handler is removed.
            actions.Add(ActionPlans.Spin.WaitForSlotStop(engine));
            actions.Add(new FuncIntervalAction(() =>
            {
                for (var a = 0; a < config.AnticipationIcons.Length; a++)
                {
                    for (var r = 0; r < config.AnticipationReels[a].Length; r++)
                    {
                        var sound = sounds.GetAnticipatorSound(config.AnticipationReels[a][r], a);

                        if (sound != null)
                        {
                            sound.Stop();
                        }
                    }
                }

                foreach (var activator in compositeActivator.WrapedActivators)
                {
                    if (activator is AnticipateIconActivator)
                    {
                        continue;
                    }
                    for (var r = 0; r < config.AnticipationReels[0].Length; r++)
                    {
                        activator.Stop(config.AnticipationReels[0][r], 0, config.AnticipationIcons[0], -1);
                    }
                }
            }, true));

            actions.Add(ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound()));
            actions.Add(new FuncIntervalAction(() => { engine.ReelDirectionChange -= playstop; }, true));
            return new SequenceInterval(actions);
        }
    }
}
