// Stand-in for the XLog logging library: gives each named category its own number.
using System.Collections.Generic;

namespace XLog.Categories
{
    public sealed class CategoryRegistrar
    {
        private readonly Dictionary<string, long> _ids = new Dictionary<string, long>();
        private readonly Dictionary<long, string> _names = new Dictionary<long, string>();

        public long Register(string name)
        {
            lock (_ids)
            {
                if (!_ids.TryGetValue(name, out var id))
                {
                    id = _ids.Count + 1;
                    _ids[name] = id;
                    _names[id] = name;
                }
                return id;
            }
        }

        public string GetName(long id)
        {
            lock (_ids)
            {
                return _names.TryGetValue(id, out var name) ? name : null;
            }
        }
    }
}
