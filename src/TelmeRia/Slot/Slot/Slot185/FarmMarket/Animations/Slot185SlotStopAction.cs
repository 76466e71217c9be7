/*
 * Sequential reel stop for Slot185 that limits anticipation to one fixed reel. Only reel index 2
 * reports an anticipator icon. That reel is anticipated only when view reels 1 and 2 both contain
 * icon id 1. Example: reel 1 = [3,1,5] and reel 2 = [1,4,4] means reel 2 is anticipated, while
 * reel 2 = [4,4,4] means it is not. ViewReels must have at least three columns.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot185.FarmMarket.Animations
{
    internal class Slot185SlotStopAction : SequentialAnticipatedSlotStopActionWithLandingAnimation
    {
        /// <summary>
        /// Zero-based, so this is the third reel.
        /// </summary>
        private const int AnticipatedReelIndex = 2;
        private const int ScatterIconId = 1;

        public Slot185SlotStopAction(
            int engineIndex,
            TelmeRia.Core.ReelEngine engine,
            List<List<int>> viewReels,
            ISpinConfig spinConfig,
            IAnticipationConfig anticipationConfig,
            IReelSoundModel sounds,
            IReelAnimationActivator anticipatorActivator,
            IList<ILandingAnimator> landingAnimators,
            bool isUseAnticipation,
            ISoundPlayerWrapper startAnticipationSound = null)
            : base(engineIndex, engine, viewReels, spinConfig, anticipationConfig, sounds,
                anticipatorActivator, landingAnimators, isUseAnticipation, startAnticipationSound)
        {
        }

        /// <summary>
        /// Ignores the icons themselves: reel 2 always counts as holding an anticipator and no
        /// other reel ever does.
        /// </summary>
        protected override bool ReelContainsAnticipatorIcon(int reelIndex)
        {
            return reelIndex == AnticipatedReelIndex;
        }

        protected override bool DoesReelNeedToBeAnticipated(int reelIndex)
        {
            // The && short-circuits, so for any reel other than 2 the view reels are never read.
            return reelIndex == AnticipatedReelIndex &&
                   DoesReelContainsIcon(ViewReels[1], ScatterIconId) &&
                   DoesReelContainsIcon(ViewReels[2], ScatterIconId);
        }

        /// <summary>
        /// Returns false for an empty reel, since Any finds no match.
        /// </summary>
        private bool DoesReelContainsIcon(IEnumerable<int> reelIcons, int iconId)
        {
            return reelIcons.Any(x => x == iconId);
        }
    }
}
