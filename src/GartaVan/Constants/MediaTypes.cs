/*
 * Media type strings for form-encoded, JSON and XML bodies; request extensions use the first two.
 */
namespace GartaVan.Constants
{
    public static class MediaTypes
    {
        public const string FormUrlEncoded = "application/x-www-form-urlencoded";

        public const string Json = "application/json";

        public const string Xml = "application/xml";
    }
}
