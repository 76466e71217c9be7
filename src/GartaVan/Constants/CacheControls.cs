/*
 * String constants for the no-cache and no-store Cache-Control directives.
 */
namespace GartaVan.Constants
{
    public static class CacheControls
    {
        public const string NoCache = "no-cache";
        public const string NoStore = "no-store";
    }
}
