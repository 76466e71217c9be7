using Monosyne.Actions.Interval;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.BigVideoActions.Lines.Animations
{
    /// <summary>
    /// The scatter win, after the big video of a super stack; the start-spin sound is stopped before the
    /// video, as BigVideoActionPlanBuilder does.
    /// </summary>
    internal class ScatterWithBigIconAnimationComponent : ScatterAnimationComponent
    {
        private readonly BigVideoActivatorComponent _bigVideoActivator;

        public ScatterWithBigIconAnimationComponent(BigVideoActivatorComponent bigVideoActivator)
        {
            _bigVideoActivator = bigVideoActivator;
        }

        protected override AbstractIntervalAction BuildScatterLineAnimation(SpinResponse response)
        {
            return _bigVideoActivator.WithBigVideo(response, base.BuildScatterLineAnimation(response), GetRegularSoundModel().GetStartSpinSound());
        }
    }
}
