// Stand-in for the engine's Monosyne.Xml.XmlNode: an element of a read XML document, with its attributes
// (null when absent) and the elements under it by name.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Monosyne.Xml
{
    public class XmlNode
    {
        private readonly XElement _element;

        internal XmlNode(XElement element)
        {
            _element = element;
        }

        public string Attribute(string name) => _element.Attribute(name)?.Value;

        /// <summary>The direct children of that name, in document order.</summary>
        public IEnumerable<XmlNode> Elements(string name) => _element.Elements(name).Select(e => new XmlNode(e));

        /// <summary>The elements of that name at any depth below, in document order.</summary>
        public IEnumerable<XmlNode> Descendants(string name) => _element.Descendants(name).Select(e => new XmlNode(e));
    }
}
