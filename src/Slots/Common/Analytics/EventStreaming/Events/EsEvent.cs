using System.Collections.Generic;

namespace Slots.Common.Analytics.EventStreaming.Events
{
    /// <summary>
    /// One analytics event: its name and its named values, in the order they were given.
    /// </summary>
    public class EsEvent
    {
        public EsEvent(string name, params KeyValuePair<string, string>[] values)
        {
            Name = name;
            Values = values;
        }

        public string Name { get; }

        public IReadOnlyList<KeyValuePair<string, string>> Values { get; }
    }
}
