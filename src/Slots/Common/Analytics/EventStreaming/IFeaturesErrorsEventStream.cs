using System;

namespace Slots.Common.Analytics.EventStreaming
{
    /// <summary>
    /// Reports the failures of game features to analytics.
    /// </summary>
    public interface IFeaturesErrorsEventStream
    {
        void LogFeatureError(GameErrorsEventType type, string error, Exception exception);
    }
}
