/*
 * Builds the timed action sequences that drive the Slot93 free-fall reels: it stops reels cell by
 * cell onto result tapes, restarts and refills reels after a win cascade, and puts an anticipation
 * pulse and a voice clip in front of win presentations. Each public override returns a composed
 * SequenceInterval or ParallelInterval. StartReel and StopReel each return a parallel pair of a
 * scripted sequence and a wait that ends only after every entity of that reel has raised the
 * engine's accelerated or stopped event. BuildBangAnimation also posts SandFallShow and
 * GiantIconShow messages through the event aggregator, which the free-fall footer component
 * listens for.
 */
using TelmeRia.Core.AnimationActivators;
using static TelmeRia.Core.BaseGame.ActionPlans;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using Line = TelmeRia.Core.ReelNetAPI.Line;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.SlotCommon.Slot57;
using TelmeRia.Slot.SlotCommon.Slot57;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Utils.Tweeners;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot93
{
    internal class Slot93FreeFallActionPlanBuilder : Slot57FreeFallActionPlanBuilder
    {
        private readonly IGameConfig _gameConfig;
        /// <summary>
        /// Supplies the voice, fall-sound, sand-fall and giant-icon animations; this builder only
        /// decides their order.
        /// </summary>
        private readonly Slot93FeatureComponent _slot93FeatureComponent;
        /// <summary>
        /// Carries the SandFallShow and GiantIconShow messages that BuildBangAnimation schedules.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        public Slot93FreeFallActionPlanBuilder(
			FreeFallReelsEngine engine,
            ILineModel lineModel,
            IReelsLinesObject lineRenderer,
            IReelsIconsObject animRenderer,
            string animationName,
            float fallDelay,
            float reelsDelay,
            IList<IReelAnimationActivator> anticipatorActivator,
            IReelAnimationActivator wildActivator,
            IReelAnimationActivator featureActivator,
            List<IconDescr> wildIcons,
            IWildEnumerator wildEnumerator,
            IGameConfig gameConfig,
            Slot93FeatureComponent slot93FeatureComponent,
            IEventAggregator eventAggregator)
            : base(
                engine,
                lineModel,
                lineRenderer,
                animRenderer,
                animationName,
                string.Empty, // animationParamFall,
                fallDelay,
                reelsDelay,
                anticipatorActivator,
                wildActivator,
                featureActivator,
                wildIcons,
                wildEnumerator,
                false)
        {
            _slot93FeatureComponent = slot93FeatureComponent;
            _gameConfig = gameConfig;
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// Stops every reel in parallel on the given view tapes; each StopReel has its own
        /// staggered delay, so the reels still land one after another. The start-spin sound fades
        /// only after every reel reports all its entities stopped.
        /// </summary>
        public override AbstractIntervalAction BuildStopRegularSpinPlan(List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            var actions = new List<AbstractIntervalAction>();

            for (var reel = 0; reel < Engine.ReelConfig.ReelCount; reel++)
            {
                var reelCaptured = reel;
                actions.Add(StopReel(reelCaptured, viewReels[reelCaptured], config, sounds, true));
            }

            return new SequenceInterval(
                new ParallelInterval(actions),
                Sounds.FadeStop(sounds.GetStartSpinSound()));
        }

        /// <summary>
        /// Plays an "anticipation" animation on the first cell holding icon 1 in each reel, on all
        /// reels at once, for 1200 ms. Scanning stops at the first reel without icon 1: with icon 1
        /// in reels 0, 1 and 3, only reels 0 and 1 animate. If reel 0 has none, an empty
        /// zero-length action is returned.
        /// </summary>
        private AbstractIntervalAction BuildAnticipationAnimation(List<List<int>> viewReels)
        {
            var anim = new List<AbstractIntervalAction>();
            for (int i = 0; i < viewReels.Count; i++)
            {
                EmptyIntervalAction action = null;
                for (int j = 0; j < viewReels[i].Count; j++)
                {
                    if (viewReels[i][j] == 1)
                    {
                        int reel = i, line = j;
                        action = new EmptyIntervalAction(0);
                        // The stopped entity is looked up when the action begins rather than when
                        // the plan is built, so it reflects the reel state at play time.
                        action.Beginning += () =>
                        {
                            var entity = Engine.GetStopedEntity(reel, line);
                            Engine.StartAnimation(entity, "anticipation");
                        };
                        break;
                    }
                }
                if (action == null) break;
                // длительность "дыхания" (1,2 сек) и анимации рыжих
                action.DurationInMilliseconds = 1200;
                anim.Add(action);
            }

            return anim.Count > 0
                ? new ParallelInterval(anim)
                : new EmptyIntervalAction(0);
        }

        /// <summary>
        /// A lone win on line index 0 gets no presentation; Slot93FreeFallFooterComponent.ToSkip
        /// ignores the same case. Otherwise anticipation, the voice clip and the base line
        /// animation play in turn.
        /// </summary>
        public override AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            if (winLines.Count == 1 && winLines[0].LineIndex == 0)
                return new EmptyIntervalAction(0);

            return new SequenceInterval(
                BuildAnticipationAnimation(viewReels),
                BuildRandomVoiceAnimation(),
                base.BuildRegularLineAnimation(winLines, viewReels, config, sounds)
            );
        }

        /// <summary>
        /// The auto-spin, free-spin and scatter variants share the anticipation-and-voice prefix
        /// but have no line-index-0 shortcut.
        /// </summary>
        public override AbstractIntervalAction BuildAutoSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            return new SequenceInterval(
                BuildAnticipationAnimation(viewReels),
                BuildRandomVoiceAnimation(),
                base.BuildAutoSpinsLineAnimation(winLines, viewReels, config, sounds)
            );
        }

        public override AbstractIntervalAction BuildFreeSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            return new SequenceInterval(
                BuildAnticipationAnimation(viewReels),
                BuildRandomVoiceAnimation(),
                base.BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds)
            );
        }

        public override AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines,
            List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            return new SequenceInterval(
                BuildAnticipationAnimation(viewReels),
                BuildRandomVoiceAnimation(),
                base.BuildScatterLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds)
            );
        }

        /// <summary>
        /// The clip is requested from the feature component each time a plan is built, not cached
        /// here.
        /// </summary>
        private AbstractIntervalAction BuildRandomVoiceAnimation()
        {
            return _slot93FeatureComponent.GetRandomVoiceAnimation();
        }

        /// <summary>
        /// Builds the cascade after a win: reels that held winning icons fall away and are refilled
        /// from newViewReels. The steps run strictly in order: clear drawn lines, play fall
        /// animations and announce SandFallShow, restart reels, optionally reset the giant icon,
        /// reset fall animations, announce GiantIconShow, play the giant-icon start and skip
        /// animations, then stop the reels on the new tapes.
        /// </summary>
        public override AbstractIntervalAction BuildBangAnimation(List<Line> oldWinLines, List<Line> newWinLines,
            List<List<int>> oldViewReels, List<List<int>> newViewReels,
            ISpinConfig config, IReelSoundModel sounds,
            long totalWin, long totalBet)
        {
            // Counts the distinct reels touched by old winning icons. Icon indexes are flat, so
            // the reel is index modulo reelCount: index 7 with 5 reels lies on reel 2.
            var oldBangReels = new bool[reelCount];
            int oldCountBangReels = 0;
            foreach (var line in oldWinLines)
            {
                for (int i = 0; i < line.IconsIndexes.Count; i++)
                {
                    var icon = line.IconsIndexes[i];
                    var reel = icon % reelCount;
                    if (!oldBangReels[reel])
                    {
                        oldCountBangReels++;
                        oldBangReels[reel] = true;
                    }
                }
            }

            // The incoming totalWin is replaced by the sum of the new win lines, and the
            // giant-icon animations receive that value.
            totalWin = newWinLines.Sum(x => x.WinAmount);

            var oldBangReelsSpinsActions = new List<AbstractIntervalAction>();
            var newBangReelsSpinsActions = new List<AbstractIntervalAction>();
            var newBangReelsStopsActions = new List<AbstractIntervalAction>();
            var resetGiantIconActions = new List<AbstractIntervalAction>();
            var giantSizeString = _slot93FeatureComponent.GetGiantIconSize(newViewReels);
            // A non-empty size string from the feature component means the new view contains a
            // giant icon.
            var existGiantIconAction = !string.IsNullOrEmpty(giantSizeString);
            // Works on reels 0 through oldCountBangReels - 1: when wins touch three distinct
            // reels, reels 0, 1 and 2 are animated, restarted and stopped.
            for (var reel = 0; reel < oldCountBangReels; reel++)
            {
                var reelCaptured = reel;
                oldBangReelsSpinsActions.Add(_slot93FeatureComponent.GetStartFallAnimation(reelCaptured));
                newBangReelsSpinsActions.Add(StartReel(reelCaptured, config));
                resetGiantIconActions.Add(_slot93FeatureComponent.GetResetFallAnimation(reelCaptured));
                // When a giant icon is present, the stop pass plays no fall sound.
                newBangReelsStopsActions.Add(StopReel(reelCaptured, newViewReels[reelCaptured], config, sounds, !existGiantIconAction));
            }

            // The SandFallShow message joins the fall animations only when at least one reel
            // falls; the footer switches to its busy-spin state when it receives it.
            if (oldCountBangReels > 0)
                oldBangReelsSpinsActions.Add(GetStartFallEventAction());

            var startGiantIconAction = existGiantIconAction
                ? _slot93FeatureComponent.GetGiantIconStartAnimation(giantSizeString, totalWin)
                : new EmptyIntervalAction(0);

            var skipGiantIconAction = existGiantIconAction
                ? _slot93FeatureComponent.GetGiantIconSkipAnimation(giantSizeString, totalWin)
                : new EmptyIntervalAction(0);

            var giantIconAction = existGiantIconAction
                ? GetGiantIconEventAction()
                : new EmptyIntervalAction(0);

            // A zero in the first cell of the first old reel triggers the giant-icon reset;
            // otherwise an empty action fills its slot in the sequence.
            var resetGiantIconAction = oldViewReels[0][0] == 0
                ? _slot93FeatureComponent.GetGiantIconResetAnimation()
                : new EmptyIntervalAction(0);

            return new SequenceInterval(
                TelmeRia.Core.BaseGame.ActionPlans.Line.ClearLines(lineRenderer),
                new ParallelInterval(oldBangReelsSpinsActions),
                new ParallelInterval(newBangReelsSpinsActions),
                resetGiantIconAction,
                new ParallelInterval(resetGiantIconActions),
                giantIconAction,
                startGiantIconAction,
                skipGiantIconAction,
                new ParallelInterval(newBangReelsStopsActions)
            );
        }

        /// <summary>
        /// Wrapping the post in an action makes it fire when the sequence reaches it, not when the
        /// plan is built; GetGiantIconEventAction does the same for GiantIconShow.
        /// </summary>
        private AbstractIntervalAction GetStartFallEventAction()
        {
            return new FuncIntervalAction(() =>
            {
                _eventAggregator.SendMessageAsync(new Slot93Events.SandFallShow(), null);
            });
        }

        private AbstractIntervalAction GetGiantIconEventAction()
        {
            return new FuncIntervalAction(() =>
            {
                _eventAggregator.SendMessageAsync(new Slot93Events.GiantIconShow(), null);
            });
        }

        private AbstractIntervalAction StartReel(int reel, ISpinConfig config)
        {
            var actions = new List<AbstractIntervalAction>
            {
                new EmptyIntervalAction(0)
                {
                    DurationInMilliseconds = reel * config.SpinStartDelay,
                }
            };

            for (var line = Engine.ReelConfig.LineCount - 1; line >= 0; line--)
            {
                var closereLine = line;
                actions.Add(new FuncIntervalAction(() =>
                {
                    Engine.StartEntity(reel, closereLine,
                        new Vector2D(0, config.SpinSpeed),
                        config.AccelerationDuration
                    );
                }));

                actions.Add(new EmptyIntervalAction(0)
                {
                    DurationInMilliseconds = config.SpinStartDelay,
                });
            }

            // The acceleration handler ends this through End(), so the returned parallel lasts
            // until the reel has accelerated.
            var wait = new EmptyIntervalAction(0)
            {
                DurationInMilliseconds = int.MinValue,
            };

            var countEntityInReel = Engine.ReelConfig.LineCount;
            // Declared before it is assigned so the handler can unsubscribe itself. It counts only
            // entities whose ReelIndex component equals this reel; after LineCount of them it ends
            // the wait and detaches.
            Action<Entity> onAccelerated = null;
            onAccelerated = entity =>
            {
                var componentIndex = Engine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
                var curReel = entity.Get<int>(componentIndex);
                if (curReel == reel)
                {
                    if (--countEntityInReel == 0)
                    {
                        wait.End();
                        Engine.EntityAccelerated -= onAccelerated;
                    }
                }
            };
            Engine.EntityAccelerated += onAccelerated;

            return new ParallelInterval(
                wait,
                new SequenceInterval(actions)
            );
        }

        /// <summary>
        /// Compares an icon id and reads values above 100 as carrying the id in the hundreds: 1203
        /// gives 12, 12 stays 12, and 100 stays 100.
        /// </summary>
        private bool CheckIcon(int icon, int id)
        {
            return (icon > 100 ? icon / 100 : icon) == id;
        }

        private AbstractIntervalAction StopReel(int reel, List<int> winTapes, ISpinConfig config, IReelSoundModel sounds, bool playSound)
        {
            // The icon enumerator receives the result tapes at build time, before any stop action
            // runs.
            Engine.IconEnumerator.SetWinTapes(reel, winTapes);

            // Stagger example: reel 2 with SpinStopDelay 90 waits round(180 / 1.8) = 100 ms before
            // its first stop.
            var actions = new List<AbstractIntervalAction>
            {
                new EmptyIntervalAction((int)Math.Round(reel * config.SpinStopDelay / 1.8f))
            };

            // Limits the fall sound to one stop-and-play per reel, right after its first stop
            // step, and only when playSound is set.
            var soundPlayed = playSound;
            for (var currentLine = Engine.ReelConfig.LineCount - 1; currentLine >= 0; currentLine--)
            {
                var closureLine = currentLine;

                // An icon 12 cell paired with the next lower line index stops both cells with the
                // same icon, and the loop then skips that lower line.
                if (winTapes[currentLine] == 12)
                {
                    if (currentLine == 0)
                    {
                        //если ниже него лежит не аутсайдер, запускаем группу
                        bool firstCondition = !CheckIcon(winTapes[currentLine + 1], 12);
                        //или с отступом идет минимум два аутсайдера и запускаем группу
                        bool secondCondition = CheckIcon(winTapes[currentLine + 1], 12) &&
                                               CheckIcon(winTapes[currentLine + 2], 12) &&
                                               !CheckIcon(winTapes[currentLine + 3], 12);

                        if (firstCondition && secondCondition)
                        {
                            actions.Add(
                                new ParallelInterval(
                                    new FuncIntervalAction(() => Engine.StopEntity(reel,
                                    closureLine,
                                        winTapes[closureLine])),
                                    new FuncIntervalAction(() => Engine.StopEntity(reel,
                                    closureLine - 1,
                                        winTapes[closureLine]))));

                            currentLine--;
                        }
                        else
                        {
                            actions.Add(
                                new FuncIntervalAction(() => Engine.StopEntity(reel,
                                    closureLine,
                                    winTapes[closureLine])));

                        }
                    }
                    else if (currentLine == Engine.ReelConfig.LineCount - 1)
                    {
                        //если выше него лежит не аутсайдер, запускаем группу
                        bool firstCondition = !CheckIcon(winTapes[currentLine - 1], 12);
                        //или с отступом идет минимум два аутсайдера и запускаем группу
                        bool secondCondition = CheckIcon(winTapes[currentLine - 1], 12) &&
                                               CheckIcon(winTapes[currentLine - 2], 12) &&
                                               !CheckIcon(winTapes[currentLine - 3], 12);

                        // At the last line the cell stops alone if the line before is not 12, or
                        // if exactly two 12s precede a non-12. Otherwise it pairs with the line
                        // before, and that line is skipped.
                        if (firstCondition || secondCondition)
                        {
                            actions.Add(
                                new FuncIntervalAction(() => Engine.StopEntity(reel,
                                    closureLine,
                                    winTapes[closureLine])));
                        }
                        else
                        {
                            actions.Add(
                                new ParallelInterval(
                                    new FuncIntervalAction(() => Engine.StopEntity(reel,
                                        closureLine,
                                        winTapes[closureLine])),
                                    new FuncIntervalAction(() => Engine.StopEntity(reel,
                                        closureLine - 1,
                                        winTapes[closureLine]))));

                            currentLine--;
                        }
                    }
                    else
                    {
                        // Interior icon 12 cells always pair with the preceding line index.
                        actions.Add(
                            new ParallelInterval(
                                new FuncIntervalAction(() => Engine.StopEntity(reel,
                                    closureLine,
                                    winTapes[closureLine])),
                                new FuncIntervalAction(() => Engine.StopEntity(reel,
                                    closureLine - 1,
                                    winTapes[closureLine]))));

                        currentLine--;
                    }
                }
                else
                {
                    actions.Add(
                        new FuncIntervalAction(() => Engine.StopEntity(reel,
                            closureLine,
                            winTapes[closureLine])));
                }

                // Every step, single or paired, is followed by one SpinStopDelay, so each pair
                // shortens the reel's stop time by one delay.
                actions.Add(
                    new EmptyIntervalAction(0)
                    {
                        DurationInMilliseconds = config.SpinStopDelay,
                    });

                if (soundPlayed)
                {
                    soundPlayed = false;
                    actions.Add(Sounds.Stop(_slot93FeatureComponent.GetFallSound().ToSoundWrapper()));
                    actions.Add(Sounds.Play(_slot93FeatureComponent.GetFallSound().ToSoundWrapper()));
                }
            }

            var wait = new EmptyIntervalAction(0)
            {
                DurationInMilliseconds = int.MinValue,
            };

            // Uses the same self-removing countdown as StartReel, but on EntityStoped: the wait
            // ends once all LineCount entities of this reel have stopped, paired cells included.
            var countEntityInReel = Engine.ReelConfig.LineCount;
            Action<Entity> onStoped = null;
            onStoped = entity =>
            {
                var componentIndex = Engine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
                var curReel = entity.Get<int>(componentIndex);
                if (curReel == reel)
                {
                    if (--countEntityInReel == 0)
                    {
                        wait.End();
                        Engine.EntityStoped -= onStoped;
                    }
                }
            };
            Engine.EntityStoped += onStoped;

            return new ParallelInterval(
                wait,
                new SequenceInterval(actions)
            );
        }

    }
}
