/*
 * Wraps the nodes of one progress meter: the container, the bar, its "value/size" text and an
 * effect node. SetProgress changes text and bar at once. SetProgressAsync first writes the final
 * state, then runs the effect animation and a smooth bar update in parallel on the bar's frame
 * pulse, and finishes when both end.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot166;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.ExecutionUnit;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace TelmeRia.Slot.Slot.Slot261.Progress
{
    public class Slot261ProgressUiControl
    {
        private readonly ControlNode _container;
        private readonly ProgressBarNode _progress;
        private readonly AbstractTextRendererNode _currentProgressText;
        private readonly ControlNode _effect;

        public Slot261ProgressUiControl(
            ControlNode container,
            ProgressBarNode progress,
            AbstractTextRendererNode currentProgressText,
            ControlNode effect)
        {
            _container = container;
            _progress = progress;
            _currentProgressText = currentProgressText;
            _effect = effect;
        }

        public void SetProgress(int value, int size)
        {
            SetProgressText(value, size);

            _progress.Numeric.SetValues(0.0f, value, size);
        }

        public void SetEnabled(bool isEnabled)
        {
            // Posts "show" to the container's state machine when enabled and "dimmed" otherwise.
            _container.PostStateMachineEvent(isEnabled ? "show" : "dimmed");
        }

        public Task SetProgressAsync(int from, int to, int size, CancellationToken token)
        {
            // Built before the sequence runs, and given 0 and size along with the old and new
            // values.
            var action = _progress.SmoothUpdate(0, size, from, to);

            return _progress.FramePulse.StartActionAsync(new SequenceInterval(
                new FuncIntervalAction(() => SetProgress(to, size), true), 
                new ParallelInterval(
                    _effect.PostStateMachineEventAndWait("anim"), action)),
                token: token);
        }

        private void SetProgressText(int value, int size)
        {
            _currentProgressText.TextRenderer.Text = $"{value}/{size}";
        }
    }
}
