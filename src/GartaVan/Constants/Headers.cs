/*
 * String constants naming the Cache-Control and User-Agent HTTP header fields.
 */
namespace GartaVan.Constants
{
    public static class Headers
    {
        public const string CacheControl = "Cache-Control";
        public const string UserAgent = "User-Agent";
    }
}
