/*
 * Slot147 reel stop that decides anticipation from reward patterns in the anticipation config, not
 * from anticipator icons on the reel. Every reel is reported as holding an anticipator icon. A
 * reel is anticipated when it is the last reel of some reward pattern and enough of that pattern's
 * earlier reels already show one of the reward's extra icons.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot147.Animations.Actions
{
    internal class Slot147SlotStopAction : SequentialAnticipatedSlotStopActionWithLandingAnimation
    {
        public Slot147SlotStopAction(
            int engineIndex,
            ReelEngine engine,
            List<List<int>> viewReels, 
            ISpinConfig spinConfig, 
            IAnticipationConfig anticipationConfig, 
            IReelSoundModel sounds,
            IReelAnimationActivator anticipatorActivator,
            IList<ILandingAnimator> landingAnimators,
            bool isUseAnticipation,
            ISoundPlayerWrapper startAnticipationSound = null) 
            : base(engineIndex, engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivator, landingAnimators, isUseAnticipation, startAnticipationSound)
        {
        }

        protected override bool ReelContainsAnticipatorIcon(int reelIndex)
        {
            // Returns true for every reel, leaving the decision to DoesReelNeedToBeAnticipated.
            return true;
        }

        protected override bool DoesReelNeedToBeAnticipated(int reel)
        {
            // With no extra icon sets configured, no reel is anticipated.
            if (AnticipationConfig.AdditionalAnticipationIcons == null)
                return false;

            // Shifted by one before it is compared with each pattern's last element; reel index 2
            // is checked only against patterns ending in 3.
            reel++;

            var canBeForRewards = new bool[AnticipationConfig.AnticipationReels.Length];
            for (var rewardIndex = 0; rewardIndex < AnticipationConfig.AnticipationReels.Length; rewardIndex++)
            {
                var s = AnticipationConfig.AnticipationReels[rewardIndex];
                // Only patterns ending on this reel are evaluated, and their last element is left
                // out of the match count.
                if (s.Last() != reel)
                    continue;
                var matches = 0;
                for (var i = 0; i < s.Length - 1; i++)
                {
                    // A reel adds at most one match, however many of the reward's icons it shows.
                    if (ViewReels[s[i]].HasIntersection(AnticipationConfig.AdditionalAnticipationIcons[rewardIndex]))
                        matches++;
                }

                // Example: pattern {0,1,3} with MinIconsForWin 2, where view reels 0 and 1 both
                // show a listed icon, gives matches 2, so reel index 2 is anticipated.
                canBeForRewards[rewardIndex] = matches >= AnticipationConfig.MinIconsForWin[rewardIndex];
            }

            return canBeForRewards.Any(x => x);
        }
    }
}
