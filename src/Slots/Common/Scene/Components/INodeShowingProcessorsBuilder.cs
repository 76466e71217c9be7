using System.Collections.Generic;

namespace Slots.Common.Scene.Components
{
    public interface INodeShowingProcessorsBuilder
    {
        /// <summary>The node fades in (and out) over the milliseconds.</summary>
        INodeShowingProcessorsBuilder WithFade(float durationInMilliseconds);

        /// <summary>The node grows from nothing (and shrinks back) over the milliseconds.</summary>
        INodeShowingProcessorsBuilder WithScale(float durationInMilliseconds = NodeShowingProcessorsBuilder.DefaultDuration);

        IReadOnlyList<INodeShowingProcessor> Get();
    }
}
