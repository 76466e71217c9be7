/*
 * Stops all reels of one engine in sequence with anticipation and landing animations, supplying a
 * Slot143SingleReelStopAction for each reel and lowering the anticipation threshold by one icon.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot143.Animations
{
    internal class Slot143SlotStopAction : SequentialAnticipatedSlotStopActionWithLandingAnimation
    {
        public Slot143SlotStopAction(int engineIndex, ReelEngine engine, List<List<int>> viewReels, ISpinConfig spinConfig, IAnticipationConfig anticipationConfig,
            IReelSoundModel sounds, IReelAnimationActivator anticipatorActivator, IList<ILandingAnimator> landingAnimators, bool isUseAnticipation,
            ISoundPlayerWrapper startAnticipationSound = null) :
            base(engineIndex,engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivator, landingAnimators, isUseAnticipation, startAnticipationSound)
        {
        }

        /// <summary>
        /// The threshold is one below the first win minimum; for example, with MinIconsForWin[0] of
        /// 3, anticipation can start after 2 icons.
        /// </summary>
        protected override int DefaultMinIconsCountForStartAnticipator => AnticipationConfig.MinIconsForWin[0] - 1;

        protected override AbstractIntervalAction CreateReelStopAction(int reel, SequentialAnticipatedReelStopParams parameters)
        {
            // Each reel gets its own view column, and NeedAccelerateNextReel is passed as
            // needStartAnticipatorOnNextReel, which selects the anticipation branch in the
            // single-reel action.
            return new Slot143SingleReelStopAction(Engine, reel, ViewReels[reel], parameters.Delay,
                parameters.ShowAnticipator, SpinConfig, AnticipationConfig, parameters.AddAccelerationFromNextReel,
                Sounds,
                AnticipatorActivators,
                parameters.NeedAccelerateNextReel,
                parameters.CurrentReelHasAnticipatedIcon,
                parameters.NextReelHasAnticipatedIcon,
                parameters.PrevReelWasAnticipated);
        }
    }
}
