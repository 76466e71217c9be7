/*
 * Wraps each free spin's animation from the base component in the big-video activator, passing the
 * same spin response to both.
 */
using Monosyne.Actions.Interval;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.BigVideoActions.Lines.Animations
{
    /// <summary>
    /// Each free spin's win lines, after the big video of a super stack.
    /// </summary>
    internal class FreeSpinWithBigIconAnimationComponent : FreeSpinAnimationComponent
    {
        private readonly BigVideoActivatorComponent _bigVideoActivator;

        public FreeSpinWithBigIconAnimationComponent(BigVideoActivatorComponent bigVideoActivator)
        {
            _bigVideoActivator = bigVideoActivator;
        }

        protected override AbstractIntervalAction CreateFreeSpinAnimation(SpinResponse response)
        {
            return _bigVideoActivator.WithBigVideo(response, base.CreateFreeSpinAnimation(response));
        }
    }
}
