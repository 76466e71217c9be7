/*
 * Builds the sound timeline that goes with win-line animations. Its one static method walks the
 * animation entries, picks a sound and a hold time for each, and returns them as one sequence.
 * Entry 0 is handled on its own: it stops the spin sound and plays the win sound. Every later
 * entry plays one icon's sound for the length of its longest icon animation. Durations come from
 * the icons' own actions, from a wild animation activator when one is supplied, or from the blink
 * settings as a fallback.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.Icons;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameLogic.ActionPlans;
using TelmeRia.Core.BaseGame.GameLogic;
using TelmeRia.Core.BaseGame.GameLogic.Propositions;
using TelmeRia.Core.BaseGame.GameLogic.Propositions.Common;
using TelmeRia.Core.BaseGame.GameLogic.Props;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot4
{
    public static class CleopatraActionPlans
    {
        public static AbstractIntervalAction StartLineSound(ReelEngine engine,
                                                 AnimationLinesData animationData,
                                                 string animation,
                                                 float blinkDuration,
                                                 int blinkIterations,
                                                 IReelSoundModel sounds,
                                                 List<IconDescr> wildIcons,
                                                 IWildEnumerator wildEnumerator,
                                                 List<List<int>> viewReels,
                                                 IReelAnimationActivator wildActivator = null)
        {
            var actions = new List<AbstractIntervalAction>();
            if (animationData[0].LinesBatch.Count > 0)
            {
                // Default hold time for the win sound is the length of one line blink with the
                // given settings. The Blink action is built with a null target only to read its
                // duration.
                float duration = ActionPlans.Line.Blink(null, blinkDuration, blinkIterations).DurationInMilliseconds;

                if (wildActivator != null && animationData[0].Wilds.Count > 0)
                {
                    // Takes the first icon in entry 0 whose drawable index matches any wild. The
                    // wild activator's cycle duration for that icon then replaces the blink
                    // length.
                    IconIndex wildIcon =
                        animationData[0].IconsBatch.FindAll(p => (wildIcons.Any(wild => wild.IconIndex == p.DrawableIndex))).FirstOrDefault();

                    if (wildIcon != null)
                    {
                        duration = wildActivator.AnimationDuration(wildIcon.Reel, wildIcon.Line, wildIcon.DrawableIndex, WildActivator.CycleAnimation);
                    }
                }

                // Order matters here: the spin sound stops before the win sound starts, and the
                // win sound is cut after exactly the chosen duration.
                actions.Add(ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()));
                actions.Add(ActionPlans.Sounds.Play(sounds.GetWinSound()));
                actions.Add(ActionPlans.Delay(duration));
                actions.Add(ActionPlans.Sounds.Stop(sounds.GetWinSound()));
            }
            // Each entry from 1 on adds a play, delay and stop triple, so the returned sequence
            // plays the entries back to back.
            for (int i = 1; i < animationData.Count; i++)
            {
                float animationStartTime = 0;

                int iconSoundIndex = -1;
                foreach (IconIndex iconIndex in animationData[i].IconsBatch)
                {
                    if (iconIndex.IsAnimated)
                    {
                        var iconComponent = engine.IconModel.Icon(iconIndex.DrawableIndex, true, iconIndex.Reel);
                        AbstractIntervalAction action;
                        // Keeps the longest duration of the named animation among the animated
                        // icons, so the sound lasts until the slowest icon finishes. Icons without
                        // that action add nothing.
                        if (iconComponent != null && iconComponent.GetActions().TryGetValue(animation, out action))
                        {
                            if (action.DurationInMilliseconds > animationStartTime)
                            {
                                animationStartTime = action.DurationInMilliseconds;
                            }
                        }

                        if (animationData[i].Wilds.Count > 0 && wildActivator != null)
                        {
                            int wildDrawableIndex = -1;
                            // When the entry holds wilds and an activator is given, the loop below
                            // keeps the drawable index of the last wild in the batch. That index
                            // is mapped through the wild enumerator, and the activator's cycle
                            // duration overwrites any icon duration found so far.
                            var wildIcon = animationData[i].IconsBatch.Where(icon => wildIcons.Any(wild => wild.IconIndex == icon.DrawableIndex));
                            foreach (IconIndex icon in wildIcon)
                            {
                                wildDrawableIndex = icon.DrawableIndex;
                            }
                            if (wildDrawableIndex != -1)
                            {
                                int wildIconIndex = wildEnumerator.GetIconIndex(wildDrawableIndex, iconIndex.Reel, viewReels);
                                animationStartTime = wildActivator.AnimationDuration(iconIndex.Reel, iconIndex.Line, wildIconIndex, WildActivator.CycleAnimation);

                            }

                        }

                        // The sound comes from the first animated icon that is neither a wild nor
                        // drawable index 2. Later icons do not change it.
                        if (iconSoundIndex == -1)
                        {
                            if (!wildIcons.Any(wildIcon => wildIcon.IconIndex == iconIndex.DrawableIndex) && iconIndex.DrawableIndex != 2)  // wild not included into the sound resource
                            {
                                iconSoundIndex = iconIndex.DrawableIndex;
                            }
                        }
                    }
                }

                // If every animated icon was excluded, the first icon of the batch supplies the
                // sound, even when it is a wild.
                if (iconSoundIndex == -1 && animationData[i].IconsBatch.Count > 0) // wild only
                {
                    iconSoundIndex = animationData[i].IconsBatch.First().DrawableIndex;
                }

                // Fallback when no duration was found is twice the total blink time. For example,
                // blinkDuration 150 with 4 iterations gives 2 × 600 = 1200.
                if (animationStartTime == 0)
                {
                    animationStartTime = 2 * (blinkDuration * blinkIterations);
                }

                var soundPlayer = engine.IconModel.GetIconSound(iconSoundIndex);

                actions.Add(ActionPlans.Sounds.Play(soundPlayer));
                actions.Add(ActionPlans.Delay(animationStartTime));
                actions.Add(ActionPlans.Sounds.Stop(soundPlayer));
            }
            // When entry 0 has no win lines and there is only one entry, nothing was queued, so a
            // zero-length action is returned instead of an empty sequence.
            return actions.Count > 0 ? new SequenceInterval(actions) : new EmptyIntervalAction(0);
        }
    }
}
