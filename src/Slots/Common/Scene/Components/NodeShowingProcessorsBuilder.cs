/*
 * Collects showing processors through chained With calls that share one frame pulse; Get hands
 * them out.
 */
using System.Collections.Generic;
using Monosyne;

namespace Slots.Common.Scene.Components
{
    /// <summary>
    /// Puts together the animations a popup plays as it shows; they play at the same time.
    /// </summary>
    public class NodeShowingProcessorsBuilder : INodeShowingProcessorsBuilder
    {
        public const float DefaultDuration = 250f;

        private readonly IFramePulse _framePulse;
        private readonly List<INodeShowingProcessor> _processors = new List<INodeShowingProcessor>();

        public NodeShowingProcessorsBuilder(IFramePulse framePulse)
        {
            _framePulse = framePulse;
        }

        /// <summary>
        /// Fade takes a required duration, while scale defaults to DefaultDuration, 250
        /// milliseconds.
        /// </summary>
        public INodeShowingProcessorsBuilder WithFade(float durationInMilliseconds)
        {
            _processors.Add(new TransformShowingProcessor(_framePulse, durationInMilliseconds, TransformShowingProcessor.Property.Opacity));
            return this;
        }

        public INodeShowingProcessorsBuilder WithScale(float durationInMilliseconds = DefaultDuration)
        {
            _processors.Add(new TransformShowingProcessor(_framePulse, durationInMilliseconds, TransformShowingProcessor.Property.Scale));
            return this;
        }

        /// <summary>
        /// Returns a copy, so later With calls do not change a list already handed out, while the
        /// builder keeps accumulating.
        /// </summary>
        public IReadOnlyList<INodeShowingProcessor> Get() => _processors.ToArray();
    }
}
