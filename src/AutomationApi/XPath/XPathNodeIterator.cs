namespace AutomationApi.XPath
{
    /// <summary>
    /// The nodes an XPath query selected, one at a time, as scene navigators.
    /// </summary>
    internal class XPathNodeIterator
    {
        private readonly System.Xml.XPath.XPathNodeIterator _iterator;

        public XPathNodeIterator(System.Xml.XPath.XPathNodeIterator iterator)
        {
            _iterator = iterator;
        }

        public XPathNavigator Current => _iterator.Current as XPathNavigator;

        public bool MoveNext()
        {
            return _iterator.MoveNext();
        }
    }
}
