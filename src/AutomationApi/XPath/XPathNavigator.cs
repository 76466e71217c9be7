namespace AutomationApi.XPath
{
    using System.Xml;
    using System.Xml.XPath;

    /// <summary>
    /// Base of the scene navigators: a tree of elements with attributes and no namespaces, queried
    /// through .NET's XPath. _attributeIndex is -1 on the element, otherwise the attribute's position.
    /// </summary>
    internal abstract class XPathNavigator : System.Xml.XPath.XPathNavigator
    {
        private static readonly XmlNameTable Names = new NameTable();

        protected int _attributeIndex = -1;

        protected XPathNavigator()
        {
        }

        protected XPathNavigator(XPathNavigator other)
        {
            _attributeIndex = other._attributeIndex;
        }

        public override XmlNameTable NameTable => Names;

        public override XPathNodeType NodeType => _attributeIndex == -1 ? XPathNodeType.Element : XPathNodeType.Attribute;

        public override string Name => LocalName;

        public override string NamespaceURI => "";

        public override string Prefix => "";

        public override string BaseURI => "";

        public override bool IsEmptyElement => _attributeIndex == -1 && !Clone().MoveToFirstChild();

        public abstract bool IsSamePosition(XPathNavigator other);

        public abstract bool MoveTo(XPathNavigator other);

        /// <summary>Only another scene navigator can share a position with this one.</summary>
        public override bool IsSamePosition(System.Xml.XPath.XPathNavigator other)
        {
            return other is XPathNavigator navigator && IsSamePosition(navigator);
        }

        public override bool MoveTo(System.Xml.XPath.XPathNavigator other)
        {
            return other is XPathNavigator navigator && MoveTo(navigator);
        }

        public override bool MoveToFirstNamespace(XPathNamespaceScope namespaceScope)
        {
            return false;
        }

        public override bool MoveToNextNamespace(XPathNamespaceScope namespaceScope)
        {
            return false;
        }

        /// <summary>
        /// Walks the parent's children up to this one; the first child has no previous sibling.
        /// </summary>
        public override bool MoveToPrevious()
        {
            var sibling = Clone();
            if (_attributeIndex != -1 || !sibling.MoveToParent() || !sibling.MoveToFirstChild() || sibling.IsSamePosition(this))
            {
                return false;
            }

            var previous = sibling.Clone();
            while (sibling.MoveToNext())
            {
                if (sibling.IsSamePosition(this))
                {
                    return MoveTo(previous);
                }

                previous = sibling.Clone();
            }

            return false;
        }

        /// <summary>Runs the XPath expression from this node.</summary>
        public new XPathNodeIterator Select(string xpath)
        {
            return new XPathNodeIterator(base.Select(xpath));
        }
    }
}
