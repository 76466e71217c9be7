/*
 * Builds one sequence that plays winning lines in turn. Entry 0 only draws its lines and blinks.
 * Each later entry sets a blink duration from icon or wild animations and moves long icons to
 * their corrected row. It then starts icon animations, draws its lines and blinks. Finally it
 * stops the animations and clears the lines. With nothing added, an empty action is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using static TelmeRia.Core.BaseGame.ActionPlans;
using TelmeRia.Core.ReelsSceneObjects;
using Monosyne.Actions.Interval;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.LongIcons
{
    internal class LongIconsLineAnimations
    {
        /// <summary>
        /// Used as a long icon's length when no descriptor matches its index.
        /// </summary>
        private const int MIN_LONG_ICON_LENGTH = 2;
        private static readonly string _repeated = "repeated";

        public static AbstractIntervalAction StartLineAnimations(
            ReelEngine engine,
            IReelsLinesObject renderer,
            AnimationLinesData animationData,
            string animation,
            float blinkDuration,
            int blinkIterations,
            List<IconDescr> wildIcons,
            List<List<int>> viewReels,
            IReelAnimationActivator wildActivator,
            List<int> longIndexes,
            List<IconDescr> longIcons,
            Func<IconIndex, int, int, int, List<int>, int> getCorrectLongIconLine = null
        )
        {
            var duration = 0f;
            // One blink action object is reused for every entry, added either directly or wrapped
            // in a TimedIntervalAction.
            var blink = ActionPlans.Line.Blink(renderer, blinkDuration, blinkIterations);

            var intervalActions = new List<AbstractIntervalAction>();

            if (animationData[0].LinesBatch.Count > 0)
            {
                intervalActions.Add(ActionPlans.Line.AddLinesToDraw(renderer, animationData[0].LinesBatch));
                intervalActions.Add(duration > 0 ? new TimedIntervalAction(blink, duration) : blink);
            }


            for (var lineId = 1; lineId < animationData.Count; lineId++)
            {
                // Reset for each entry. The value that remains is the last assignment in the loop
                // below, not an overall maximum, since the wild lookups overwrite it.
                duration = 0f;

                foreach (var iconIndex in animationData[lineId].IconsBatch)
                {
                    if (iconIndex.IsAnimated)
                    {
                        var icon = engine.IconModel.Icon(iconIndex.DrawableIndex, true, iconIndex.Reel);
                        AbstractIntervalAction action;

                        // Only raises duration when the icon has an action under the given
                        // animation name that runs longer than the current value.
                        if (icon != null && icon.GetActions()
                                .TryGetValue(animation, out action) && action.DurationInMilliseconds > duration)
                        {
                            duration = action.DurationInMilliseconds;
                        }

                        // When the entry has wilds, each animated icon replaces duration with the
                        // cycle duration of the batch's first wild.
                        if (animationData[lineId].Wilds.Count > 0 && wildActivator != null)
                        {
                            // The result is the batch's first wild icon, or null when the batch
                            // holds none.
                            var iconIndexIcon = animationData[lineId].IconsBatch
                                .FindAll(p => wildIcons.Any(wild => wild.IconIndex == p.DrawableIndex))
                                .FirstOrDefault();

                            if (iconIndexIcon != null)
                            {
                                duration = wildActivator.AnimationDuration(iconIndexIcon.Reel, iconIndexIcon.Line,
                                    iconIndexIcon.DrawableIndex, WildActivator.CycleAnimation);
                            }
                        }

                        // A long icon's row is corrected in place on the shared icon index, so the
                        // start and stop actions below both target the corrected cell.
                        if (longIndexes.Contains(iconIndex.DrawableIndex))
                        {
                            var viewReel = viewReels[iconIndex.Reel];
                            var length = MIN_LONG_ICON_LENGTH;

                            foreach (var longIcon in longIcons)
                            {
                                if (longIcon.IconIndex == iconIndex.DrawableIndex)
                                {
                                    length = longIcon.Length;
                                    break;
                                }
                            }


                            // A supplied delegate replaces the default correction and also
                            // receives the icon index itself.
                            iconIndex.Line = getCorrectLongIconLine != null
                                ? getCorrectLongIconLine(iconIndex, iconIndex.DrawableIndex, iconIndex.Line,
                                    length, viewReel)
                                : LongIconLineUtils.GetCorrectLongIconLine(iconIndex.DrawableIndex, iconIndex.Line,
                                    length, viewReel);
                        }

                        // Icons always play the "repeated" animation; the animation argument is
                        // used only for the duration lookup.
                        intervalActions.Add(
                            ActionPlans.Line.StartAnimationOnIcon(engine, iconIndex.Reel, iconIndex.Line, _repeated)
                        );
                    }
                    else if (wildActivator != null)
                    {
                        // A non-animated icon sets duration to its own wild cycle duration,
                        // overwriting any earlier value.
                        duration = wildActivator.AnimationDuration(iconIndex.Reel, iconIndex.Line, iconIndex.DrawableIndex, WildActivator.CycleAnimation);
                    }
                }

                intervalActions.Add(ActionPlans.Line.AddLinesToDraw(renderer, animationData[lineId].LinesBatch));
                intervalActions.Add(duration > 0 ? new TimedIntervalAction(blink, duration) : blink);

                // Stop actions cover every icon in the batch, including non-animated ones, and are
                // built after the row corrections above.
                intervalActions.AddRange(
                    animationData[lineId].IconsBatch
                        .Select(iconIndex => ActionPlans.Line.StopAnimationOnIcon(engine, iconIndex.Reel, iconIndex.Line, _repeated))
                );

                intervalActions.Add(ActionPlans.Line.ClearLines(renderer));
            }

            return
                intervalActions.Count > 0
                    ? (AbstractIntervalAction) new SequenceInterval(intervalActions)
                    : new EmptyIntervalAction();
        }
    }
}
