/*
 * A stop action that treats all anticipation icons as one pool. Every success counter is raised by
 * the whole pool count on each reel, and on the final reel the lose test counts the pool on that
 * reel directly. Earlier reels use an upper bound of MaxWinIconsOnReel for each remaining reel.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot144;

namespace TelmeRia.Slot.Slot.Slot151.Animations
{
    internal class Slot151SlotStopActionWithManyScatters : Slot144SlotStopActionWithLanding
    {
        public Slot151SlotStopActionWithManyScatters(ReelEngine engine, List<List<int>> viewReels, ISpinConfig spinConfig, IAnticipationConfig anticipationConfig, IReelSoundModel sounds, IReelAnimationActivator anticipatorActivator, IList<ILandingAnimator> landingAnimators, int maxWinIconsOnReel, int engineIndex = 0)
            : base(engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivator, landingAnimators, maxWinIconsOnReel, engineIndex)
        {
        }

        /// <summary>
        /// Answers the question: does the target conditions can be fulfilled on the rest of reels or not.
        /// </summary>
        protected override bool IsLose(bool hasReel, bool hasIcon, int index, int reel, int[] successAttempts)
        {
            if (Engine.ReelConfig.ReelCount - 1 == reel) //screen anticipation
            {
                // On the last reel, the icons actually on it are added to the attempts and
                // compared with the raw MinIconsForWin[index], not with GetMinIconsForWin.
                return successAttempts[index] + ViewReels[reel].CountIcons(AnticipationConfig.AnticipationIcons) <
                       AnticipationConfig.MinIconsForWin[index];
            }

            // For example, with 5 reels, reel 3, MaxWinIconsOnReel 1, 0 attempts and a minimum of
            // 3: 2 * 1 + 0 = 2 < 3, so the target is out of reach. At reel 2 the sum would be 3,
            // which is not a loss.
            return (Engine.ReelConfig.ReelCount - reel) * MaxWinIconsOnReel + successAttempts[index] <
                   GetMinIconsForWin(index);
        }

        protected override void IncrementSuccessAttempts(int[] successAttempts, int iconIndex, int reelIndex)
        {
            // Every counter receives the same CountIcons total over all anticipation icons on the
            // reel, so counters that start equal stay equal.
            for (var i = 0; i < AnticipationConfig.AnticipationIcons.Length; i++)
            {
                successAttempts[i] += ViewReels[reelIndex].CountIcons(AnticipationConfig.AnticipationIcons);
            }
        }
    }
}
