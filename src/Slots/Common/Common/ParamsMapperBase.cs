using System;
using System.Collections.Generic;
using Core.Events;

namespace Slots.Common.Common
{
    /// <summary>
    /// Turns what the platform hands the app at launch or later (deep link queries, push extras)
    /// into one parameter map. The launch parameters are mapped before anyone listens, so late
    /// listeners get the maps raised before they subscribed.
    /// </summary>
    public abstract class ParamsMapperBase : IDisposable
    {
        protected readonly RootEventAggregator RootEventAggregator;

        protected ParamsMapperBase(RootEventAggregator rootEventAggregator)
        {
            RootEventAggregator = rootEventAggregator;
        }

        public readonly HistoricalEventSource<Dictionary<string, string>> DataReceived =
            new HistoricalEventSource<Dictionary<string, string>>();

        /// <summary>
        /// An empty map carries nothing and is not raised.
        /// </summary>
        protected void TryRaiseDataReceivedEvent(Dictionary<string, string> map)
        {
            if (map == null || map.Count == 0)
            {
                return;
            }

            DataReceived.Raise(map);
        }

        public abstract void Dispose();
    }
}
