// Stand-in for the engine's XML helpers: the children of that name of each of several nodes, in order.
using System.Collections.Generic;
using System.Linq;

namespace Monosyne.Xml
{
    public static class XmlNodeExtensions
    {
        public static IEnumerable<XmlNode> Elements(this IEnumerable<XmlNode> nodes, string name) => nodes.SelectMany(n => n.Elements(name));
    }
}
