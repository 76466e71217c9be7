// Stand-in for the engine's Monosyne.Xml.Xml: an XML document read from a stream, its root element at hand.
using System.IO;
using System.Xml.Linq;

namespace Monosyne.Xml
{
    public class Xml : Disposable
    {
        private Xml(XElement root)
        {
            Root = new XmlNode(root);
        }

        public XmlNode Root { get; private set; }

        public static Xml Load(Stream stream) => new Xml(XDocument.Load(stream).Root);

        protected override void OnDispose()
        {
            Root = null;
        }
    }
}
