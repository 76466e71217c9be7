using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot222.Animations
{
    /// <summary>
    /// The sequential stop with landing animations, with a per-reel limit on anticipation: entry N
    /// of the max-icon-for-win list is the most anticipation icons (on reels 0..N) for which reel N is
    /// still anticipated; with more the win is already certain. Reels past the list's end have no
    /// limit, so an empty list keeps the base behaviour.
    /// </summary>
    internal class Slot222SequentialAnticipatedSlotStopActionWithLandingAnimation : SequentialAnticipatedSlotStopActionWithLandingAnimation
    {
        private readonly IList<int> _anticipationMaxIconForWin;

        public Slot222SequentialAnticipatedSlotStopActionWithLandingAnimation(int engineIndex, IReelEngine engine, List<List<int>> viewReels,
            ISpinConfig spinConfig, IAnticipationConfig anticipationConfig, IReelSoundModel sounds, IReelAnimationActivator anticipatorActivator,
            IList<ILandingAnimator> landingAnimators, bool isUseAnticipation, IList<int> anticipationMaxIconForWin)
            : base(engineIndex, engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivator, landingAnimators, isUseAnticipation)
        {
            _anticipationMaxIconForWin = anticipationMaxIconForWin;
        }

        protected override bool DoesReelNeedToBeAnticipated(int reel)
        {
            if (!base.DoesReelNeedToBeAnticipated(reel))
            {
                return false;
            }
            return _anticipationMaxIconForWin == null || reel >= _anticipationMaxIconForWin.Count
                || GetAnticipatorCounter(reel) <= _anticipationMaxIconForWin[reel];
        }
    }
}
