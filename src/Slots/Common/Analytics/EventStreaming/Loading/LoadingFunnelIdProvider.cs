using System;

namespace Slots.Common.Analytics.EventStreaming.Loading
{
    /// <summary>
    /// The id of this launch's loading funnel: one for the app's life, so the events of one load
    /// can be told apart from another's.
    /// </summary>
    public class LoadingFunnelIdProvider
    {
        public string FunnelId { get; } = Guid.NewGuid().ToString("N");
    }
}
