/*
 * Builds the timed action sequence that stops the reels one by one at the end of an anticipated
 * spin. AnticipationSpinStop walks the reels in order and tracks two counts for each anticipator
 * in IAnticipationConfig: how many of its reels have stopped and how many of those showed its
 * icon. These counts live in arrays that StartAnticipationProcess also updates while the sequence
 * is being built. Each hit starts activators and sounds, and the hit that leaves an anticipator
 * one short of a win also speeds up the reels after it. A miss that makes a win impossible shuts
 * that anticipator down. The sequence ends by waiting for all reels, silencing anticipator sounds
 * and activators, and unhooking the reel-stop sound handler.
 */
namespace TelmeRia.Slot.Slot.Slot114
{
    using TelmeRia.Core.BaseGame;
    using static TelmeRia.Core.BaseGame.ActionPlans;
    using static TelmeRia.Core.BaseGame.ActionPlans.Spin;
    using TelmeRia.Core.BaseGame.Config;
    using TelmeRia.Core.BaseGame.GameStateMachine;
    using TelmeRia.Core.Icons;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Core.ReelsSceneObjects;
    using TelmeRia.Core.Sounds;
    using TelmeRia.Slot.Common.SuperStack;
    using TelmeRia.Slot.Slot.Slot94;
    using TelmeRia.Slot.SlotCommon;
    using Monosyne;
    using Monosyne.Actions;
    using Monosyne.Actions.Interval;
    using ReelsEngine.V2ToV3Migration;
    using System;
    using System.Collections.Generic;

    internal class Slot114BigVideoActionPlanBuilder : BigVideoActionPlanBuilder
    {
        public Slot114BigVideoActionPlanBuilder(TelmeRia.Core.ReelEngine engine, TelmeRia.Core.Lines.ILineModel lineModel, IReelsLinesObject lineRenderer, string animationName, IList<TelmeRia.Core.AnimationActivators.IReelAnimationActivator> anticipatorActivator, TelmeRia.Core.AnimationActivators.IReelAnimationActivator wildActivator, TelmeRia.Core.AnimationActivators.IReelAnimationActivator featureActivator, List<ReelsEngine.IconDescr> wildIcons, IWildEnumerator wildEnumerator, IGameStateMachine<SpinResponse> gameStateMachine, ReelsEngine.IIconModel iconModel, TelmeRia.Core.AnimationActivators.IReelAnimationActivator bigVideoActivator, BaseStackDetector stackDetector) :
            base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, wildEnumerator, gameStateMachine, iconModel, bigVideoActivator, stackDetector)
        {
        }

        /// <summary>
        /// Runs the reel-by-reel anticipation stop and then fades out the start-spin sound, in that
        /// order, as one sequence.
        /// </summary>
        public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(System.Collections.Generic.List<System.Collections.Generic.List<int>> viewReels, Core.BaseGame.Config.IAnticipationConfig config, Core.BaseGame.Config.ISpinConfig spinConfig, TelmeRia.Core.Sounds.IReelSoundModel sounds)
        {
            return new SequenceInterval(
                    new List<AbstractIntervalAction>
                    {
                        AnticipationSpinStop(Engine, viewReels, config, spinConfig, anticipatorActivator, sounds), Sounds.FadeStop(sounds.GetStartSpinSound())
                    });
        }

        /// <summary>
        /// Only builds the stop sequence: every engine call sits inside a FuncIntervalAction
        /// lambda, so it fires when the sequence reaches it. The three arrays are indexed by
        /// anticipator number: viewedArray counts that anticipator's reels already handled,
        /// successArray counts those that showed its icon, and stopedBy marks anticipators that can
        /// no longer win and are skipped from then on.
        /// </summary>
        public AbstractIntervalAction AnticipationSpinStop(TelmeRia.Core.ReelEngine engine, System.Collections.Generic.List<System.Collections.Generic.List<int>> viewReels, Core.BaseGame.Config.IAnticipationConfig config, Core.BaseGame.Config.ISpinConfig spinConfig, IList<TelmeRia.Core.AnimationActivators.IReelAnimationActivator> anticipatorActivators, IReelSoundModel sounds)
        {
            AnticipateIconActivator iconActivator = null;
            var viewedArray = new int[config.AnticipationIcons.Length];
            var successArray = new int[config.AnticipationIcons.Length];
            var stopedBy = new bool[config.AnticipationIcons.Length];

            var actions = new List<AbstractIntervalAction>();
            var acceleraratedSpeed = new Vector2D(0, config.AnticipatedSpinSpeed);
            // Restarts the reel stop sound on every ReelDirectionChange and ignores the reel
            // number passed in; it is subscribed at the start of the sequence and removed at its
            // end, so it only sounds during this stop.
            Action<int> playstop = (ch) =>
            {
                var snd = sounds.GetStopReelSound();
                if (snd != null) { snd.Stop(); snd.Play(); }
            };
            actions.Add(new FuncIntervalAction(() => engine.ReelDirectionChange += playstop));
            for (var viewInd = 0; viewInd < viewReels.Count; viewInd++)
            {
                var closureReel = viewInd;
                // actionsSize remembers where this reel's pre-stop delay sits, so the check below
                // can swap that delay for a longer one.
                var actionsSize = actions.Count;
                actions.Add(Delay(spinConfig.SpinStopDelay));
                actions.Add(new FuncIntervalAction(() => engine.Stop(closureReel, viewReels[closureReel])));

                // stopPosition is the slot right after this reel's Stop call;
                // StartAnticipationProcess inserts the stop-and-accelerate step there.
                var stopPosition = actions.Count;
                for (var i = 0; i < config.AnticipationIcons.Length; i++)
                {
                    // Only anticipators still in play that list this reel in AnticipationReels are
                    // updated.
                    if (stopedBy[i] == false && Array.IndexOf(config.AnticipationReels[i], viewInd) != -1)
                    {
                        viewedArray[i]++;
                        var closureAnticipator = i;
                        // Once an anticipator is one hit short of a win before this reel stops,
                        // the reel waits ContinueDurationAnticipating instead of SpinStopDelay.
                        // Example: with AnticipationReels {0,2,4} and MinIconsForWin 3, hits on
                        // reels 0 and 2 leave successArray at 2, so reel 4 gets the longer delay.
                        if (successArray[closureAnticipator] >= config.MinIconsForWin[closureAnticipator] - 1)
                        {
                            actions[actionsSize] = Delay(config.ContinueDurationAnticipating);
                        }

                        if (viewReels[viewInd].Contains(config.AnticipationIcons[i]))
                        {
                            StartAnticipationProcess(actions, successArray, closureAnticipator, closureReel, sounds, config, acceleraratedSpeed, iconActivator, viewReels, anticipatorActivators, stopPosition, i);
                        }
                        else if (config.AnticipationReels[i].Length - viewedArray[i] + successArray[closureAnticipator] < config.MinIconsForWin[closureAnticipator])
                        {
                            // With no earlier hit nothing was started for this anticipator, so
                            // nothing needs stopping. Otherwise, once this reel has stopped, the
                            // acceleration sound ends and the anticipator's activator and sounds
                            // are stopped on each of its reels.
                            if (successArray[closureAnticipator] != 0)
                            {
                                actions.Add(WaitForStopReel(engine, closureReel));
                                actions.Add(Sounds.Stop(sounds.GetReelAccelerationSound()));
                                var anticipatorAction = i;
                                var isLose = successArray[i] < config.MinIconsForWin[closureAnticipator];
                                actions.Add(new FuncIntervalAction(() =>
                                {
                                    for (var num = 0; num < config.AnticipationReels[closureAnticipator].Length; num++)
                                    {
                                        if (isLose)
                                        {
                                            anticipatorActivators[anticipatorAction].Stop(config.AnticipationReels[closureAnticipator][num], closureAnticipator, config.AnticipationIcons[closureAnticipator], closureAnticipator);
                                        }
                                        var snd = sounds.GetAnticipatorSound(num, closureAnticipator);
                                        if (snd != null) { snd.Stop(); }
                                    }
                                }));
                            }

                            // Marking the anticipator stopped keeps later reels from counting it
                            // or scheduling its actions again.
                            stopedBy[i] = true;
                        }
                    }
                }
            }

            // After the last reel, waits for the whole slot to stop before clearing anticipator
            // sounds and composite activators, so effects started on earlier reels are shut off
            // even when no loss branch ran.
            actions.Add(WaitForSlotStop(engine));
            actions.Add(new FuncIntervalAction(() =>
            {
                StopAnticipatorsSounds(config, sounds);
                StopCompositeActivator(config, anticipatorActivators);
            }));
            actions.Add(Sounds.Stop(sounds.GetReelAccelerationSound()));
            actions.Add(new FuncIntervalAction(() => engine.ReelDirectionChange -= playstop));
            return new SequenceInterval(actions);
        }

        /// <summary>
        /// Records a hit for the anticipator. The hit that leaves it exactly one short of
        /// MinIconsForWin inserts the stop-and-accelerate step right after this reel's Stop call;
        /// any other hit just waits for the reel to stop. Either way, the anticipator's activator
        /// and then its icon activator and sound start after that wait.
        /// </summary>
        private void StartAnticipationProcess(List<AbstractIntervalAction> actions, int[] successAttempts, int closureAnticipator, int closureReel, IReelSoundModel sounds, IAnticipationConfig config, Vector2D velocity, AnticipateIconActivator iconActivator, IList<List<int>> viewReels, IList<TelmeRia.Core.AnimationActivators.IReelAnimationActivator> anticipatorActivators, int stopActionPos, int anticipatorNum)
        {
            successAttempts[closureAnticipator]++;
            if (successAttempts[closureAnticipator] == config.MinIconsForWin[closureAnticipator] - 1)
            {
                actions.Insert(stopActionPos, new SequenceInterval(GetStopAndAccelerateAction(closureReel, sounds, velocity, config)));
            }
            else
            {
                actions.Add(WaitForStopReel(Engine, closureReel));
            }

            var num = anticipatorNum;
            actions.Add(new FuncIntervalAction(() => anticipatorActivators[num].Start(closureReel, closureAnticipator, config.AnticipationIcons[closureAnticipator], config.AnticipationIcons[closureAnticipator])));
            actions.Add(new FuncIntervalAction(() => StartIconActivator(closureReel, sounds, config, closureAnticipator, anticipatorActivator, iconActivator, viewReels)));
        }

        /// <summary>
        /// Finds the icon activator for the anticipated icon and starts it at the first row of this
        /// reel that holds that icon, then plays the anticipator sound for this reel. The activator
        /// list is indexed by icon id here, not by anticipator number.
        /// </summary>
        private void StartIconActivator(int closureReel, IReelSoundModel sounds, IAnticipationConfig config, int closureAnticipator, IList<TelmeRia.Core.AnimationActivators.IReelAnimationActivator> anticipatorActivators, AnticipateIconActivator iconActivator, IList<List<int>> viewReels)
        {
            var drawbleId = config.AnticipationIcons[closureAnticipator];
            iconActivator = GetIconActivator(anticipatorActivators, drawbleId);
            if (iconActivator != null)
            {
                var iconIndex = viewReels[closureReel].IndexOf(drawbleId);
                iconActivator.Start(closureReel, iconIndex, drawbleId, drawbleId);
            }

            var snd = sounds.GetAnticipatorSound(closureReel, closureAnticipator);
            if (snd != null) { snd.Play(); }
        }

        /// <summary>
        /// Waits for the reel to stop and starts the acceleration sound. It then changes every
        /// later reel, from closureReel + 1 up to ReelCount - 1, to the anticipated speed over
        /// AcceleratedDuration. Example: with 5 reels and a stop on reel 2, reels 3 and 4 speed up.
        /// </summary>
        private List<AbstractIntervalAction> GetStopAndAccelerateAction(int closureReel, IReelSoundModel sounds, Vector2D velocity, Core.BaseGame.Config.IAnticipationConfig config)
        {
            return
                new List<AbstractIntervalAction>
                {
                    WaitForStopReel(Engine, closureReel),
                    Sounds.Play(sounds.GetReelAccelerationSound()),
                    new FuncIntervalAction(() =>
                    {
                        for (var reelIndex = closureReel + 1; reelIndex < Engine.ReelConfig.ReelCount; reelIndex++)
                        {
                            Engine.ChangeVelocity(reelIndex, velocity, config.AcceleratedDuration);
                        }
                    })
                };
        }

        /// <summary>
        /// Stops the anticipator sound for every reel of every anticipator, keyed by reel number
        /// and anticipator index.
        /// </summary>
        private void StopAnticipatorsSounds(IAnticipationConfig config, IReelSoundModel sounds)
        {
            for (var anticipatorInd = 0; anticipatorInd < config.AnticipationIcons.Length; anticipatorInd++)
            {
                for (var reelInd = 0; reelInd < config.AnticipationReels[anticipatorInd].Length; reelInd++)
                {
                    var snd = sounds.GetAnticipatorSound(config.AnticipationReels[anticipatorInd][reelInd], anticipatorInd);
                    if (snd != null) { snd.Stop(); }
                }
            }
        }

        /// <summary>
        /// For each composite activator, stops all wrapped activators except the icon ones, on the
        /// reels of anticipator 0 only, passing -1 as the last argument.
        /// </summary>
        private void StopCompositeActivator(IAnticipationConfig config, IList<TelmeRia.Core.AnimationActivators.IReelAnimationActivator> anticipatorActivators)
        {
            foreach (var composite in anticipatorActivators)
            {
                if (composite is TelmeRia.Core.AnimationActivators.CompositeReelAnimationActivator compositeActivator)
                {
                    foreach (var activator in compositeActivator.WrapedActivators)
                    {
                        if (!(activator is AnticipateIconActivator))
                        {
                            for (var i = 0; i < config.AnticipationReels[0].Length; i++)
                            {
                                activator.Stop(config.AnticipationReels[0][i], 0, config.AnticipationIcons[0], -1);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Expects the entry at animatoinNumber to be a CompositeReelAnimationActivator and returns
        /// its first wrapped AnticipateIconActivator, or null when it has none.
        /// </summary>
        private AnticipateIconActivator GetIconActivator(IList<TelmeRia.Core.AnimationActivators.IReelAnimationActivator> anticipatorActivators, int animatoinNumber)
        {
            var coposite = anticipatorActivators[animatoinNumber] as TelmeRia.Core.AnimationActivators.CompositeReelAnimationActivator;
            AnticipateIconActivator iconActivator = null;
            foreach (var wrapedActivator in coposite.WrapedActivators)
            {
                if (wrapedActivator is AnticipateIconActivator)
                {
                    iconActivator = wrapedActivator as AnticipateIconActivator;
                    break;
                }
            }
            return iconActivator;
        }
    }
}
