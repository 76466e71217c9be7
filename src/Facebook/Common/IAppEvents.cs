/*
 * Contract for logging named events with optional string parameters, optionally with a numeric
 * value to sum, and for replacing the logger's token.
 */
using System.Collections.Generic;

namespace Facebook.Common
{
    public interface IAppEvents
    {
        void LogEvent(string name, IReadOnlyDictionary<string, string> parameters = null);

        void LogEvent(string name, double valueToSum, IReadOnlyDictionary<string, string> parameters = null);

        void UpdateLogger(string token);
    }
}
