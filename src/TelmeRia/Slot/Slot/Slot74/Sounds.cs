/*
 * Builds the Slot74 line-win sound plan as one sequence of sound and delay actions, walking
 * AnimationLinesData in the same step order as the line animation plan. Entry 0 stops the
 * spin-start sound and plays the win sound for a blink-length or wild-animation-length delay. Each
 * later entry plays the sound of one chosen icon, waits for the line action duration plus an icon
 * or wild animation duration, then stops that sound.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Sounds;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using ReelsEngine;
using IconIndex = TelmeRia.Core.BaseGame.IconIndex;

namespace TelmeRia.Slot.Slot.Slot74
{
    public static partial class Slot74ActionPlans
    {
        public static class Sounds
        {
            /// <summary>
            /// Entry 0 is read unconditionally, so animationData must not be empty; with nothing
            /// added, an EmptyIntervalAction of zero duration is returned.
            /// </summary>
            public static AbstractIntervalAction StartLineSound(Core.ReelEngine engine, AnimationLinesData animationData, string animation, float blinkDuration, int blinkIterations,
                IReelSoundModel sounds, List<IconDescr> wildIcons, IWildEnumerator wildEnumerator, List<List<int>> viewReels, IReelAnimationActivator wildActivator = null)
            {
                var lineSounds = new List<AbstractIntervalAction>();
                if (animationData[0].LinesBatch.Count != 0)
                {
                    // A blink is built with a null renderer only to read its duration.
                    var duration = Core.BaseGame.ActionPlans.Line.Blink(null, blinkDuration, blinkIterations).DurationInMilliseconds;
                    if (wildActivator != null && animationData[0].Wilds.Count > 0)
                    {
                        // The first wild icon's cycle animation duration replaces the blink
                        // duration.
                        var wildIcon = animationData[0].IconsBatch.FindAll(p => { return wildIcons.Any(wild => wild.IconIndex == p.DrawableIndex); }).FirstOrDefault();
                        if (wildIcon != null)
                            duration = wildActivator.AnimationDuration(wildIcon.Reel, wildIcon.Line, wildIcon.DrawableIndex, WildActivator.CycleAnimation);
                    }

                    lineSounds.Add(Core.BaseGame.ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()));
                    lineSounds.Add(Core.BaseGame.ActionPlans.Sounds.Play(sounds.GetWinSound()));
                    lineSounds.Add(Core.BaseGame.ActionPlans.Delay(duration));
                    lineSounds.Add(Core.BaseGame.ActionPlans.Sounds.Stop(sounds.GetWinSound()));
                }

                for (var i = 1; i < animationData.Count; i++)
                {
                    var iconsLineDuration = 0f;
                    // -1 means no sound icon has been chosen for this step yet.
                    var iconBehindStarterIndex = -1;
                    foreach (var iconIndex in animationData[i].IconsBatch)
                    {
                        if (iconIndex.IsAnimated)
                        {
                            var controlView = engine.IconModel.Icon(iconIndex.DrawableIndex, true, 0) as ControlNode;
                            AbstractAction action;
                            if (controlView != null && controlView.Actions.TryGetValue(animation, out action))
                            {
                                var animationAction = action as AbstractIntervalAction;
                                if (animationAction.DurationInMilliseconds > iconsLineDuration)
                                    iconsLineDuration = animationAction.DurationInMilliseconds;
                            }

                            if (animationData[i].Wilds.Count > 0 && wildActivator != null)
                            {
                                var wildIcon = -1;
                                var filteredIcons = animationData[i].IconsBatch.Where(icon =>
                                {
                                    return wildIcons.Any(wild => wild.IconIndex == icon.DrawableIndex);
                                });
                                // The loop keeps the last wild icon of the batch; its drawable
                                // index goes through GetIconIndex with the current icon's reel,
                                // and the resulting duration replaces the longest action duration
                                // found so far.
                                foreach (var icon in filteredIcons)
                                {
                                    wildIcon = icon.DrawableIndex;
                                }

                                if (wildIcon != -1)
                                {
                                    var wildIndex = wildEnumerator.GetIconIndex(wildIcon, iconIndex.Reel, viewReels);
                                    iconsLineDuration = wildActivator.AnimationDuration(iconIndex.Reel, iconIndex.Line, wildIndex, WildActivator.CycleAnimation);
                                }
                            }

                            // The sound comes from the first animated icon that is either absent
                            // from wildIcons or has drawable index 2.
                            if (iconBehindStarterIndex == -1 &&
                                (!wildIcons.Any(wildIcon => wildIcon.IconIndex == iconIndex.DrawableIndex) || iconIndex.DrawableIndex == 2))
                            {
                                iconBehindStarterIndex = iconIndex.DrawableIndex;
                            }
                        }
                    }

                    // Falls back to the batch's first icon; with an empty batch the index stays -1
                    // and is still passed to GetIconSound.
                    if (iconBehindStarterIndex == -1 && animationData[i].IconsBatch.Count > 0)
                    {
                        iconBehindStarterIndex = animationData[i].IconsBatch.First().DrawableIndex;
                    }

                    var sound = engine.IconModel.GetIconSound(iconBehindStarterIndex);

                    lineSounds.Add(Core.BaseGame.ActionPlans.Sounds.Play(sound));
                    // The two delays run back to back, so the sound plays for the line action
                    // duration plus the icon duration before it is stopped.
                    lineSounds.Add(Core.BaseGame.ActionPlans.Delay(Slot74LineAnimationComponent.GetLineActionDuration()));
                    lineSounds.Add(Core.BaseGame.ActionPlans.Delay(iconsLineDuration));
                    lineSounds.Add(Core.BaseGame.ActionPlans.Sounds.Stop(sound));
                }

                return lineSounds.Count > 0 ? new SequenceInterval(lineSounds) : new EmptyIntervalAction(0f);
            }
        }
    }
}
