/*
 * Animates a progress value toward a target. Each SetProgress call throws away the current
 * animator and starts a 500 ms linear interpolation from the last reported value. Every step goes
 * to the supplied callback, so a new target picks up from where the previous animation had
 * reached.
 */
using System;
using Monosyne;
using Monosyne.Ext.Utils;

namespace ZALVETIA.Common.UI.UserInterface.UpgradeButton
{
    public class UpgradeButtonProgressAnimator : IDisposable
    {
        private readonly Action<Single> _progress;
        private readonly IFramePulse _framePulse;

        private Animator _animator;

        private Single _prevProgress;
        /// <summary>
        /// Duration is 500 milliseconds, kept as a float for the interpolation call.
        /// </summary>
        private readonly Single _animationDuration = (Single) TimeSpan.FromMilliseconds(500).TotalMilliseconds;

        public UpgradeButtonProgressAnimator(Action<Single> progress, IFramePulse framePulse)
        {
            _progress = progress;
            _framePulse = framePulse;
        }

        public void SetProgress(Single progress)
        {
            _animator?.Dispose();
            _animator = new Animator(_framePulse);
            // Starts from _prevProgress rather than zero, so retargeting mid-animation does not
            // jump back.
            _animator?.LinearInterpolation(_animationDuration, _prevProgress, progress, AnimateProgress);
        }

        private void AnimateProgress(Single progress)
        {
            _progress.Invoke(progress);
            // Recorded after the callback so the next SetProgress starts from the value last
            // shown.
            _prevProgress = progress;
        }

        public void Dispose()
        {
            _animator?.Dispose();
        }
    }
}
