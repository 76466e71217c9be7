/*
 * Immutable record of a link, where it came from and its kind; the kind defaults to Unknown when
 * not given.
 */
namespace Slots.Common.DeepLinks
{
    public class DeepLinkData
    {
        public DeepLinkData(string link, DeepLinkSources source, LinkType linkType = LinkType.Unknown)
        {
            Link = link;
            Source = source;
            LinkType = linkType;
        }

        public string Link { get; }

        public DeepLinkSources Source { get; }

        public LinkType LinkType { get; }
    }
}
