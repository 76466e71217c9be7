/*
 * Builds the Slot94 action plans: respin win-line sequences that end by sending a spin request,
 * and the spin-stop plan used during anticipation. AnticipationSpinStop walks the reels in order
 * and, for each anticipation icon, counts the hits in the final reel layout on that icon's listed
 * reels while the plan is built. From those counts it inserts wait, acceleration, activator and
 * sound steps. Because the sequence runs later, the lambdas read copied loop values. Once an icon
 * can no longer reach a win it is dropped, and a cleanup step ends the plan.
 */
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using Monosyne;
using Monosyne.Actions.Interval;
using ReelsEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Slot.Events.FooterEvents;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using TelmeRia.Shared;
using Monosyne.Actions;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot94
{
    class CabaretRougeActionPlanBuilder : BaseActionPlanBuilder
    {
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// When set, line sequences are built in respin form; the flag is read only at build time.
        /// </summary>
        public bool IsRespins { get; set; }
        /// <summary>
        /// Cleared when a respin sequence is built; if it is set again before that sequence's last
        /// step runs, the automatic SpinPressed is not sent.
        /// </summary>
        public bool IsSkip { get; set; }

        public CabaretRougeActionPlanBuilder(
            ReelEngine engine,
            ILineModel lineModel,
            IReelsLinesObject lineRenderer,
            string animationName,
            IList<IReelAnimationActivator> anticipatorActivator,
            IReelAnimationActivator wildActivator,
            IReelAnimationActivator featureActivator,
            List<IconDescr> wildIcons,
            IWildEnumerator wildEnumerator,
            IEventAggregator eventAggregator)
            : base(engine, lineModel, lineRenderer, animationName, 
                   anticipatorActivator, wildActivator, featureActivator, 
                   wildIcons, wildEnumerator)
        {
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// The body is empty, so no wild animations are added for each line item.
        /// </summary>
        protected override void InsertWildAnimations(List<List<Int32>> viewReels, List<AbstractIntervalAction> startWilds, List<AbstractIntervalAction> stopWilds, AnimationLinesDataItem item, Int32 closureReel, Int32 wildPosition, 
                                                     Int32 wildIndex, Int32 lineIndex) {}

        protected override List<AbstractIntervalAction> MakeRegularLineSequenceActions(List<List<Int32>> viewReels, List<AbstractIntervalAction> startWilds, List<AbstractIntervalAction> stopWilds, AnimationLinesData data, ISpinConfig config, IReelSoundModel sounds, Int32 blinkIterations)
        {
            if (IsRespins)
            {
                IsSkip = false;

                List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
                // Respin order: wild starts, then line animations and line sound in parallel, then
                // wild stops, then the spin request.
                actions.Add(new ParallelInterval(startWilds));
                actions.Add(new ParallelInterval(
                            ActionPlans.Line.StartLineAnimations(Engine, lineRenderer, data, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator),
                            ActionPlans.Sounds.StartLineSound(Engine, data, animationName, config.BlinkDuration, blinkIterations, sounds, WildIcons, WildEnumerator, viewReels, wildActivator)));
                actions.Add(new ParallelInterval(stopWilds));

                // Posts SpinPressed through the event aggregator unless IsSkip was set while the
                // sequence played.
                actions.Add(new FuncIntervalAction(() => { if (!IsSkip) { _eventAggregator.SendMessageAsync<SpinPressed>(); } }, true));
                return actions;
            }
            else
            {
                return base.MakeRegularLineSequenceActions(viewReels, startWilds, stopWilds, data, config, sounds, blinkIterations);
            }
        }

        public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(
            List<List<Int32>> viewReels,
            IAnticipationConfig config,
            ISpinConfig spinConfig,
            IReelSoundModel sounds)
        {
            // The whole anticipated stop runs first, and only then is the start-spin sound faded
            // out.
            return new SequenceInterval(new List<AbstractIntervalAction>
            {
                AnticipationSpinStop(Engine, viewReels, config, spinConfig, anticipatorActivator, sounds),
                ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound())
            });
        }

        public static AbstractIntervalAction AnticipationSpinStop(
            ReelEngine engine,
            List<List<Int32>> viewReels,
            IAnticipationConfig config,
            ISpinConfig spinConfig,
            IList<IReelAnimationActivator> anticipatorActivators,
            IReelSoundModel sounds)
        {
            // When the first activator is a composite, it must wrap an AnticipateIconActivator,
            // because First throws otherwise; when it is not a composite, iconActivator stays null
            // and the icon animation step does nothing.
            var compositeActivator = anticipatorActivators[0] as CompositeReelAnimationActivator;
            var iconActivator = compositeActivator?.WrapedActivators.First(activator => activator is AnticipateIconActivator);
            var stopReelSound = sounds.GetStopReelSound();

            // Per anticipation icon: how many of its listed reels have been passed, how many icons
            // have been seen, and whether the icon has been dropped.
            int[] anticipators = new int[config.AnticipationIcons.Length];
            int[] minIconsWaitingCount = new int[config.AnticipationIcons.Length];
            bool[] isLoseEnd = new bool[config.AnticipationIcons.Length];

            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();

            // Target velocity for the reels after the one that completes the near-win; only the
            // vertical component is set.
            var velocity = new Vector2D(0.0f, config.AnticipatedSpinSpeed);
            // Adds a handler for this plan, removed at its end, and the handler plays the reel
            // stop sound on every direction change.
            Action<Int32> playStop = (i) =>
                {
                    Utils.PlaySound(stopReelSound);
                };
            actions.Add(new FuncIntervalAction(() =>
            {
                engine.ReelDirectionChange+= playStop;
            }));
            for (Int32 reel = 0; reel < viewReels.Count; reel++)
            {
                // Copied on each iteration because C# shares one for-loop variable across
                // iterations and the lambdas run only after the loop has ended.
                Int32 closureReel = reel;

                // Records where this reel's stop delay sits so that a later branch can replace it
                // with the anticipation duration.
                var reelWillBeAccelerated = actions.Count;
                actions.Add(ActionPlans.Delay(spinConfig.SpinStopDelay));
                actions.Add(new FuncIntervalAction(() => { engine.Stop(closureReel, viewReels[closureReel]); }));
                // This reel's anticipation steps come after its stop action, and the acceleration
                // sequence is inserted at exactly this index.
                var activatorsStartIndex = actions.Count;
                for (Int32 anticipatorIndex = 0; anticipatorIndex < config.AnticipationIcons.Length; anticipatorIndex++)
                {
                    if (isLoseEnd[anticipatorIndex])
                    {
                        continue;
                    }

                    if (Array.IndexOf(config.AnticipationReels[anticipatorIndex], reel) != -1)
                    {
                        anticipators[anticipatorIndex]++;
                        Int32 closureAnticipator = anticipatorIndex;

                        // If the count already equals MinIconsForWin[0] - 1 before this reel, the
                        // reel waits ContinueDurationAnticipating instead of SpinStopDelay. With a
                        // threshold of 3 and reels {0,2,4} all showing the icon, reels 0 and 2
                        // raise the count to 2, so reel 4 gets the longer delay.
                        if (minIconsWaitingCount[closureAnticipator] >= config.MinIconsForWin[0] - 1)
                        {
                            actions[reelWillBeAccelerated] = ActionPlans.Delay(config.ContinueDurationAnticipating);
                        }

                        if (viewReels[reel].Contains(config.AnticipationIcons[anticipatorIndex]))
                        {
                            Int32 closureAnticipatorIndex = anticipatorIndex;
                            minIconsWaitingCount[closureAnticipator]++;

                            // When the count reaches MinIconsForWin[0] - 1, a sequence is inserted
                            // right after this reel's stop: wait for the reel to stop, start the
                            // anticipation activator, play the acceleration sound, then speed up
                            // every later reel over AcceleratedDuration. Earlier hits only wait
                            // for the reel to stop.
                            if (minIconsWaitingCount[closureAnticipator] == config.MinIconsForWin[0] - 1)
                            {
                                var accelerateActions = new List<AbstractIntervalAction>
                                {
                                    ActionPlans.Spin.WaitForStopReel(engine, closureReel),
                                    new FuncIntervalAction(() =>
                                    {
                                        anticipatorActivators[closureAnticipatorIndex].Start(4, closureAnticipator,
                                            config.AnticipationIcons[closureAnticipator],
                                            config.AnticipationIcons[closureAnticipator]);
                                    }),
                                    ActionPlans.Sounds.Play(sounds.GetReelAccelerationSound()),
                                    new FuncIntervalAction(() =>
                                    {
                                        for (Int32 acceleratedReel = closureReel + 1;
                                            acceleratedReel < engine.ReelConfig.ReelCount;
                                            acceleratedReel++)
                                        {
                                            engine.ChangeVelocity(acceleratedReel, velocity, config.AcceleratedDuration);
                                        }
                                    })
                                };

                                actions.Insert(activatorsStartIndex, new SequenceInterval(accelerateActions));
                            }
                            else
                            {
                                actions.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));
                            }

                            // Each hit then animates the icon at its first matching position on
                            // this reel and plays that reel's anticipator sound; IndexOf finds a
                            // position because Contains has just matched.
                            actions.Add(new FuncIntervalAction(() =>
                            {
                                if (iconActivator != null)
                                {
                                    var items = viewReels[closureReel];
                                    var iconIndex = config.AnticipationIcons[closureAnticipator];
                                    var iconPosition = items.IndexOf(iconIndex);
                                    iconActivator.Start(closureReel, iconPosition, iconIndex, iconIndex);
                                }

                                sounds.GetAnticipatorSound(closureReel, closureAnticipator)?.Play();
                            }));
                        }
                        else if (config.AnticipationReels[anticipatorIndex].Length - anticipators[anticipatorIndex] +
                                 minIconsWaitingCount[closureAnticipator] < config.MinIconsForWin[0])
                        {
                            // The else-if above drops the icon when even a hit on every remaining
                            // listed reel would fall short. With reels {0,2,4}, a threshold of 3
                            // and one hit, a miss on reel 2 gives 3 - 2 + 1 = 2 < 3. Cleanup steps
                            // are added only for an icon with at least one hit; a miss on its
                            // first reel drops it with no steps.
                            if (minIconsWaitingCount[closureAnticipator] != 0)
                            {
                                // The drop condition already implies that the count is below
                                // MinIconsForWin[0], so this flag holds here and the activators
                                // below are stopped.
                                bool isLose = minIconsWaitingCount[anticipatorIndex] < config.MinIconsForWin[0];
                                actions.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));
                                actions.Add(ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound()));

                                Int32 iconIndex = anticipatorIndex;
                                actions.Add(new FuncIntervalAction(() =>
                                {
                                    // After the reel stops and the acceleration sound is stopped,
                                    // this stops the activator on every reel in this icon's list,
                                    // along with the anticipator sounds looked up by loop index.
                                    for (Int32 grid = 0; grid < config.AnticipationReels[closureAnticipator].Length; grid++) 
                                    {
                                        if (isLose)
                                        {       
                                            anticipatorActivators[iconIndex].Stop(config.AnticipationReels[closureAnticipator][grid],
                                                        closureAnticipator, config.AnticipationIcons[closureAnticipator],
                                                        closureAnticipator);
                                        }

                                        sounds.GetAnticipatorSound(grid, closureAnticipator)?.Stop();
                                    }
                                }));
                            }

                            // A dropped icon is skipped on every later reel, so its cleanup steps
                            // are added only once.
                            isLoseEnd[anticipatorIndex] = true;
                        }
                    }
                }
            }
            // The final cleanup waits until every reel has stopped.
            actions.Add(ActionPlans.Spin.WaitForSlotStop(engine));
            actions.Add(new FuncIntervalAction(() =>
            {

                for (Int32 anticipatorIndex = 0; anticipatorIndex < config.AnticipationIcons.Length; anticipatorIndex++)
                {
                    for (Int32 grid = 0; grid < config.AnticipationReels[anticipatorIndex].Length; grid++)
                    {
                        // Stops the anticipator sound of every listed reel of every anticipation
                        // icon, whether or not that sound played.
                        sounds.GetAnticipatorSound(config.AnticipationReels[anticipatorIndex][grid], anticipatorIndex)?.Stop();
                    }
                }

                if (compositeActivator != null)
                foreach (var activator in compositeActivator.WrapedActivators)
                {
                    // Wrapped activators other than the icon activator are stopped on the reels of
                    // the first anticipation list with animation number -1; icon activators are
                    // not stopped here.
                    if (!(activator is AnticipateIconActivator))
                    {
                        for (Int32 grid = 0; grid < config.AnticipationReels[0].Length; grid++)
                        {
                            activator.Stop(config.AnticipationReels[0][grid], 0, config.AnticipationIcons[0], -1);
                        }
                    }
                }
            }));
            // Stops the acceleration sound whether or not a drop step has already stopped it.
            actions.Add(ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound()));
            actions.Add(new FuncIntervalAction(() => { engine.ReelDirectionChange -= playStop; }));

            return new SequenceInterval(actions);
        }
    }
}
