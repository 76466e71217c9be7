/*
 * On entering free spin mode 1 directly from mode 0, plays the injected line animation while
 * holding the runner's awaiter.
 */
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot214.Animations
{
    internal class Slot214PreliminaryLineAnimationComponent : SlotComponent, IRunnerComponent
    {
        private readonly ILineAnimator _animator;

        public Slot214PreliminaryLineAnimationComponent(ILineAnimator animator)
        {
            _animator = animator;
        }

        public async void Run(TelmeRia.Core.Awaiter<bool> awaiter)
        {
            if (CurrentResponse.freeSpinModeId == 1 && PreviousResponse != null && PreviousResponse.freeSpinModeId == 0)
            {
                // The reference is held across the await, so the awaiter counts this work as
                // pending until the animation ends.
                awaiter.AddRef();
                await _animator.ExecuteLineActionAsync();
                awaiter.Release();
            }
        }
    }
}
