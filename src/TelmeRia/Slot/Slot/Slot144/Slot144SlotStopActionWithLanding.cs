/*
 * Reel stop action that adds landing-animation time to each reel's stop and counts every matching
 * icon on a reel for anticipation, rather than only checking whether one is present. A reel's
 * extra delay is the largest delay any landing animator reports for that engine and reel. With
 * anticipation off, CollectParams skips the base logic and builds plain stop params from the
 * configured stop delay plus that delay; GetDelay adds the same delay to the base delay. IsLose
 * ends anticipation once a win can no longer be reached, treating MaxWinIconsOnReel as the most
 * icons each remaining reel can add.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot144
{
    public static class Slot144SlotStopActionExtension
    {
        public static int CountIcons(this IEnumerable<int> reel, int icon)
        {
            return reel.Count(item => item == icon);
        }

        public static int CountIcons(this IEnumerable<int> reel, int[] icons)
        {
            // Counts the cells that match any id in icons.
            return reel.Count(icons.Contains);
        }
    }

    class Slot144SlotStopActionWithLanding : SlotStopAction
    {
        /// <summary>
        /// Upper bound of winning icons per remaining reel, used by IsLose. With 0, a reel that is
        /// not last loses unless the successes already reach the minimum.
        /// </summary>
        protected readonly int MaxWinIconsOnReel;

        private readonly IList<ILandingAnimator> _landingAnimators;
        private readonly int _engineIndex;

        public Slot144SlotStopActionWithLanding(ReelEngine engine, List<List<int>> viewReels, ISpinConfig spinConfig,
                                                IAnticipationConfig anticipationConfig, IReelSoundModel sounds,
                                                IReelAnimationActivator anticipatorActivator,
                                                IList<ILandingAnimator> landingAnimators, int maxWinIconsOnReel, int engineIndex = 0)
            : base(engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivator)
        {
            MaxWinIconsOnReel = maxWinIconsOnReel;

            _landingAnimators = landingAnimators;
            _engineIndex = engineIndex;
        }

        protected override ReelStopParams CollectParams(int reel)
        {
            if (SpinConfig.UseAnticipation)
            {
                return base.CollectParams(reel);
            }

            // For example, a SpinStopDelay of 200 with a largest landing delay of 500 for this
            // reel gives 700, with an empty extra action.
            return new ReelStopParams(SpinConfig.SpinStopDelay + GetLandingDelayForReel(_engineIndex, reel),
                                      false, false, new EmptyIntervalAction(0));
        }

        protected override int GetDelay(int reel)
        {
            return base.GetDelay(reel) + GetLandingDelayForReel(_engineIndex, reel);
        }

        protected override bool CollectAnticipationParams(int reel, int index, int[] successAttempts,
                                                          ref bool accelerate, ref bool showAnticipator)
        {
            // AllAttempts counts only reels listed for this anticipation entry.
            bool hasReel = AnticipationConfig.AnticipationReels[index].Contains(reel);
            if (hasReel) AllAttempts[index]++;

            bool hasIcon = HasIcon(reel, index);
            int minIconsForWin = GetMinIconsForWin(index);

            var lose = IsLocked[index] || IsLose(hasReel, hasIcon, index, reel, successAttempts);
            // Accelerates once successes so far are at least one short of the minimum and this
            // reel has the icon; for example, with a minimum of 3 and 2 successes.
            accelerate |= !lose && hasIcon && (successAttempts[index] >= minIconsForWin - 1);
            showAnticipator |= !lose && hasIcon;

            return lose;
        }

        protected virtual bool HasIcon(int reel, int index)
        {
            return ContainsOnReel(ViewReels[reel], AnticipationConfig.AnticipationIcons[index]);
        }

        protected override bool IsLose(bool hasReel, bool hasIcon, int index, int reel, int[] successAttempts)
        {
            // On the last reel the check is exact: lose if the successes plus this reel's matching
            // icons fall short of the minimum.
            if (Engine.ReelConfig.ReelCount - 1 == reel) // if reel is last
            {
                return successAttempts[index] + ViewReels[reel].CountIcons(AnticipationConfig.AnticipationIcons[index])
                       < AnticipationConfig.MinIconsForWin[index];
            }

            // On earlier reels, every reel from this one to the last is assumed to add
            // MaxWinIconsOnReel. For example, with 5 reels, reel 3, max 1, 0 successes and a
            // minimum of 3: 2 < 3, so the result is lose.
            return (Engine.ReelConfig.ReelCount - reel) * MaxWinIconsOnReel + successAttempts[index] < GetMinIconsForWin(index);
        }

        protected override int GetMinIconsForWin(int index)
        {
            return Array.IndexOf(AnticipationConfig.MinIconsForWin, AnticipationConfig.MinIconsForWin[index]) == -1 ? AnticipationConfig.MinIconsForWin[0] : AnticipationConfig.MinIconsForWin[index];
        }

        protected override void IncrementSuccessAttempts(int[] successAttempts, int iconIndex, int reelIndex)
        {
            // Adds the full count of matching icons, so a reel with two anticipation icons counts
            // as two.
            successAttempts[iconIndex] +=
                ViewReels[reelIndex].CountIcons(AnticipationConfig.AnticipationIcons[iconIndex]);
        }

        private int GetLandingDelayForReel(int engineIndex, int reelIndex)
        {
            // Needs at least one animator, because Max throws on an empty sequence.
            return _landingAnimators.Max(x => x.GetDelayForReel(engineIndex, reelIndex));
        }
    }
}
