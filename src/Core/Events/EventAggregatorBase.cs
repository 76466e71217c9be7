using System;

namespace Core.Events
{
    /// <summary>
    /// Base of the aggregators that expose a platform's events as event sources; disposing it
    /// releases the sources.
    /// </summary>
    public abstract class EventAggregatorBase : IDisposable
    {
        public abstract void Dispose();
    }
}
