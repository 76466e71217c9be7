/*
 * Drives the "scat_progress" meter in the slot scene through a Slot261ProgressUiControl that is
 * built on first use. It remembers the last value it showed, so animated updates start from that
 * value and are skipped when the value has not changed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Scene;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace TelmeRia.Slot.Slot.Slot261.Progress
{
    public class Slot261CurrentProgressController : ISlot261ProgressController
    {
        private readonly ISlotSceneProvider _sceneProvider;

        /// <summary>
        /// Deferred so the scene lookups in CreateProgress run only on the first call that needs
        /// the control.
        /// </summary>
        private readonly Lazy<Slot261ProgressUiControl> _progress;

        /// <summary>
        /// Starts at 0, so the first animated update runs from an empty bar.
        /// </summary>
        private int _lastValue;

        public Slot261CurrentProgressController(ISlotSceneProvider sceneProvider)
        {
            _sceneProvider = sceneProvider;
            _progress = new Lazy<Slot261ProgressUiControl>(CreateProgress);
        }

        private Slot261ProgressUiControl CreateProgress()
        {
            var progress = _sceneProvider.SlotScene.FindById<ControlNode>("scat_progress");

            return new Slot261ProgressUiControl(
                progress,
                progress.FindByType<ProgressBarNode>()[0],
                progress.FindById<AbstractTextRendererNode>("value_txt"),
                progress.FindById<ControlNode>("progress_effect"));
        }

        public void SetProgress(int value, int size)
        {
            _progress.Value.SetProgress(value, size);
            _lastValue = value;
        }

        public async Task SetProgressAsync(int value, int size, CancellationToken token)
        {
            // Only the value is compared: a call with the same value but a different size changes
            // nothing.
            if (value == _lastValue)
            {
                return;
            }

            await _progress.Value.SetProgressAsync(_lastValue, value, size, token);
            
            // Set only after the animation finishes; if the awaited call throws, the old value
            // stays.
            _lastValue = value;
        }

        public void SetEnabled(bool isEnabled)
        {
            _progress.Value.SetEnabled(isEnabled);
        }
    }
}
