using Monosyne.Actions.Interval;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.BigVideoActions.Lines.Animations
{
    /// <summary>
    /// The regular spin's win lines (auto spins too), after the big video of a super stack; the start-spin
    /// sound is stopped before the video, as BigVideoActionPlanBuilder does.
    /// </summary>
    internal class RegularSpinWithBigIconAnimationComponent : RegularSpinAnimationComponent
    {
        private readonly BigVideoActivatorComponent _bigVideoActivator;

        public RegularSpinWithBigIconAnimationComponent(BigVideoActivatorComponent bigVideoActivator)
        {
            _bigVideoActivator = bigVideoActivator;
        }

        protected override AbstractIntervalAction CreateLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
        {
            return _bigVideoActivator.WithBigVideo(response, base.CreateLineAnimation(response, soundModelFactory), soundModelFactory.GetStartSpinSound());
        }

        protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
        {
            return _bigVideoActivator.WithBigVideo(response, base.CreateAutoSpinsLineAnimation(response, soundModelFactory));
        }
    }
}
