using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot142.Animations.Actions
{
    /// <summary>
    /// Stops one engine's reels in sequence, anticipating from the second reel that shows an
    /// anticipated icon and holding each stop for the landing animations.
    /// </summary>
    internal class Slot142SlotStopAction : SequentialAnticipatedSlotStopActionWithLandingAnimation
    {
        public Slot142SlotStopAction(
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
            : base(engineIndex, engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivator,
                landingAnimators, isUseAnticipation, startAnticipationSound)
        {
        }
    }
}
