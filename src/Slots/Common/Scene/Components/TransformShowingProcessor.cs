/*
 * Each show or hide starts one interpolation on the frame pulse, which writes every interpolated
 * value into the node's scale or alpha. The method returns the task of that run.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace Slots.Common.Scene.Components
{
    /// <summary>
    /// Brings a node's opacity or scale from nothing to full as it shows, and back as it hides.
    /// </summary>
    public class TransformShowingProcessor : INodeShowingProcessor
    {
        public enum Property
        {
            Opacity,
            Scale
        }

        private readonly IFramePulse _framePulse;
        private readonly float _duration;
        private readonly Property _property;

        public TransformShowingProcessor(IFramePulse framePulse, float durationInMilliseconds, Property property)
        {
            _framePulse = framePulse;
            _duration = durationInMilliseconds;
            _property = property;
        }

        public Task ShowAsync(AbstractNode node, CancellationToken cancellationToken) => Animate(node, 0f, 1f, cancellationToken);

        public Task HideAsync(AbstractNode node, CancellationToken cancellationToken) => Animate(node, 1f, 0f, cancellationToken);

        private Task Animate(AbstractNode node, float from, float to, CancellationToken cancellationToken)
        {
            // Linear interpolation: from 0 to 1 at amount 0.25 gives 0.25. Hiding runs the same
            // from 1 to 0.
            var action = new InterpolateIntervalAction<float>()
                .WithParameters(_duration, from, to, (a, b, amount) => a + (b - a) * amount)
                .WithAction(value => Apply(node, value));
            return _framePulse.StartActionAsync(action, cancellationToken);
        }

        private void Apply(AbstractNode node, float value)
        {
            var transform = node.TransformModel;
            if (_property == Property.Scale)
            {
                // Both axes get the same value, so the node grows evenly from a point.
                transform.Scale = new Vector2D(value, value);
                return;
            }

            var color = transform.Color;
            // Only alpha changes. The cast truncates, so 0.5 gives 127 rather than 128.
            transform.Color = new Color(color.R, color.G, color.B, (byte) (255 * value));
        }
    }
}
