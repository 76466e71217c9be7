/*
 * Holds a request body's bytes together with the media type and charset that describe them.
 */
namespace GartaVan.Request
{
    public class RequestContent
    {
        /// <summary>
        /// The fields are readonly, but the array they point to can still be changed by anyone
        /// holding it.
        /// </summary>
        public readonly byte[] Content;
        public readonly string MediaType;
        public readonly string Charset;

        public RequestContent(byte[] content, string mediaType, string charset)
        {
            Content = content;
            MediaType = mediaType;
            Charset = charset;
        }
    }
}
