/*
 * Builds Slot205's scatter stop on top of the Slot144 landing stop. Anticipation icons of any
 * configured kind are counted together, and each reel decides whether the win is still reachable.
 * The anticipator shows only from reel 2, reel 3 uses the anticipation delay, and a long spin adds
 * delay to reel 0.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Slot.Slot144;

namespace TelmeRia.Slot.Slot.Slot205.Animations
{
    internal class Slot205SlotStopActionWithManyScatters : Slot144SlotStopActionWithLanding {
        private const int ReelBeforeLuckyId = 2;
        private const int LongSpinDelay = 1000;

        private readonly bool _isNeedToDelay;

        public Slot205SlotStopActionWithManyScatters(ReelEngine engine, List<List<int>> viewReels, ISpinConfig spinConfig,
            IReelSoundModel sounds, IAnticipationConfig anticipationConfig, IReelAnimationActivator anticipatorActivator,
            IList<Components.LandingAnimator.ILandingAnimator> landingAnimators, int maxWinIconsOnReel, bool isNeedToDelay = false)
            : base(engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivator, landingAnimators, maxWinIconsOnReel)
        {
            _isNeedToDelay = isNeedToDelay;
        }

        protected override Monosyne.Actions.Interval.AbstractIntervalAction CreateReelStopAction(int reel, ReelStopParams parameters)
        {
            // For example, a base delay of 200 becomes 1200 on reel 0 when the long spin flag is
            // set; other reels keep theirs.
            var delay = parameters.Delay + (_isNeedToDelay && reel == 0 ? LongSpinDelay : 0);
            return new Slot205SingleReelStopAction(reel, Engine, ViewReels[reel], AnticipationConfig, delay, 
                parameters.ShowAnticipator, parameters.AddAccelerationFromNextReel, AnticipatorActivator, Sounds);
        }

        /// <summary>
        /// Returns whether this index is lost. Once accelerate is true it stays true; it is set at
        /// reel 2 when reels 1 and 2 each hold exactly one anticipation icon.
        /// </summary>
        protected override bool CollectAnticipationParams(int reel, int index, int[] successAttempts, ref bool accelerate, ref bool showAnticipator) {
            var inReel = AnticipationConfig.AnticipationReels[index].Contains(reel);
            if (inReel) {
                AllAttempts[index]++;
            }
            var hasIcon = HasIcon(reel, index);
            var isLose = IsLocked[index] || IsLose(inReel, hasIcon, index, reel, successAttempts);
            accelerate = accelerate || (reel == ReelBeforeLuckyId && HasOneIconOnReel(1) && HasOneIconOnReel(ReelBeforeLuckyId));
            showAnticipator = !isLose && reel == ReelBeforeLuckyId;
            return isLose;
        }

        protected override int GetDelay(int reel)
        {
            // Reel 3 waits for the anticipation duration when the anticipation delay is in use;
            // other reels use the normal stop delay.
            return UseAnticipationDelay && reel == 3 ? AnticipationConfig.ContinueDurationAnticipating : SpinConfig.SpinStopDelay;
        }

        protected override bool ContainsOnReel(List<int> reel, int icon)
        {
            // The icon argument is not read; a reel counts if it holds any anticipation icon.
            return reel.Any(x => AnticipationConfig.AnticipationIcons.Contains(x));
        }

        protected override bool IsLose(bool hasReel, bool hasIcon, int index, int reel, int[] successAttempts)
        {
            // Lost when the reels configured for this index, minus attempts so far, plus successes
            // and icons on this reel, fall below the minimum. For example, 5−2+1+1=5 still reaches
            // a minimum of 3.
            return hasReel && (AnticipationConfig.AnticipationReels[index].Length - AllAttempts[index] + successAttempts[index] + ViewReels[reel]
                .CountIcons(AnticipationConfig.AnticipationIcons)) < AnticipationConfig.MinIconsForWin[index];
        }

        protected override void IncrementSuccessAttempts(int[] successAttempts, int iconIndex, int reelIndex)
        {
            // Adds the count of all anticipation icons on the reel to every index, so all indexes
            // advance together.
            for (int i = 0; i < AnticipationConfig.AnticipationIcons.Length; i++)
            {
                successAttempts[i] += ViewReels[reelIndex].CountIcons(AnticipationConfig.AnticipationIcons);
            }
        }

        private bool HasOneIconOnReel(int reel)
        {
            return ViewReels[reel].CountIcons(AnticipationConfig.AnticipationIcons) == 1;
        }
    }
}
