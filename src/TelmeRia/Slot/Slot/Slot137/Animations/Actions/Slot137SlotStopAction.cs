using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot137.Animations.Actions
{
    /// <summary>
    /// Stop action of one engine of Slot137 and the machines built on it: reels stop one after
    /// another with anticipation and landing animations.
    /// </summary>
    internal class Slot137SlotStopAction : SequentialAnticipatedSlotStopActionWithLandingAnimation
    {
        public Slot137SlotStopAction(int engineIndex, IReelEngine engine, List<List<int>> viewReels, ISpinConfig spinConfig,
            IAnticipationConfig anticipationConfig, IReelSoundModel sounds, IReelAnimationActivator anticipatorActivator,
            IList<ILandingAnimator> landingAnimators, bool isUseAnticipation = true, ISoundPlayerWrapper startAnticipationSound = null)
            : base(engineIndex, engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivator, landingAnimators,
                isUseAnticipation, startAnticipationSound)
        {
        }
    }
}
