using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.SlotCommon.Slot153;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot153.Animations.Actions
{
    /// <summary>
    /// Stop action of one Slot153 engine, as Slot119's on which the machine is built: reels stop one
    /// after another with landing animations; withCustomTimeScale stands where Slot119 passes its
    /// anticipation switch, with the same values (on for regular, bonus and scatter spins, which
    /// have the anticipation start sound, off for free spins). With delays (the free-spin engines
    /// stopping side by side) each reel waits delays[reel], the longest landing of all engines.
    /// </summary>
    internal class Slot153SlotStopAction : SequentialAnticipatedSlotStopActionWithLandingAnimation
    {
        private readonly int[] _delays;

        public Slot153SlotStopAction(int engineIndex, ReelEngine engine, List<List<int>> viewReels, ISpinConfig spinConfig,
            IAnticipationConfig anticipationConfig, IReelSoundModel sounds, IReelAnimationActivator anticipatorActivator,
            IList<ILandingAnimator> landingAnimators, bool withCustomTimeScale, Slot153Config slotConfig,
            ISoundPlayerWrapper startAnticipationSound, int[] delays)
            : base(engineIndex, engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivator, landingAnimators,
                withCustomTimeScale, startAnticipationSound)
        {
            _delays = delays;
        }

        protected override int GetLandingDelayForReel(int engineIndex, int reelIndex)
        {
            return _delays != null ? _delays[reelIndex] : base.GetLandingDelayForReel(engineIndex, reelIndex);
        }
    }
}
