/*
 * Drives one multiplier node in the scene. The constructor looks up its text child and four named
 * animations once. Each public method then plays one of them through the frame pulse and returns
 * the awaitable task. SetMultiplierAsync instead looks up an animation on the text child by "x"
 * plus the value, so the scene needs one such animation for every value that may be shown.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot272.MegaSymbol.Processor.Multiplier {
    internal class Slot272MegaSymbolMultiplier {
        private readonly AbstractNode _textHolder;
        private readonly IFramePulse _framePulse;

        private readonly AbstractIntervalAction _showAction;
        private readonly AbstractIntervalAction _winAction;
        private readonly AbstractIntervalAction _fallAction;
        private readonly AbstractIntervalAction _resetAction;

        public Slot272MegaSymbolMultiplier(AbstractNode holder, IFramePulse framePulse) {
            // The value animations live on this text child, not on the holder node, so
            // SetMultiplierAsync searches here.
            _textHolder = holder.FindById<AbstractNode>("multiplier_txt");

            _framePulse = framePulse;
            _showAction = holder.GetAnimation("show");
            _winAction = holder.GetAnimation("win");
            _fallAction = holder.GetAnimation("fall");
            // The "default" animation serves as the reset, returning the node to its starting
            // state after show, fall or win.
            _resetAction = holder.GetAnimation("default");
        }

        public Task ShowAsync(CancellationToken token) {
            return _framePulse.StartActionAsync(_showAction, token);
        }

        public Task WinAsync(CancellationToken token) {
            return _framePulse.StartActionAsync(_winAction, token);
        }

        public Task FallAsync(CancellationToken token) {
            return _framePulse.StartActionAsync(_fallAction, token);
        }

        public Task ResetAsync(CancellationToken token) {
            return _framePulse.StartActionAsync(_resetAction, token);
        }

        public Task SetMultiplierAsync(int multiplier, CancellationToken token) {
            // The lookup runs on every call and is not cached. For example, 5 plays the animation
            // named "x5".
            var action = _textHolder.GetAnimation("x" + multiplier);
            return _framePulse.StartActionAsync(action, token);
        }
    }
}
