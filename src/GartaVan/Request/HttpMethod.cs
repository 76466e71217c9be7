/*
 * The five HTTP verbs an HttpRequest can carry: GET, POST, PUT, DELETE and PATCH.
 */
namespace GartaVan.Request
{
    public enum HttpMethod
    {
        Get,
        Post,
        Put,
        Delete,
        Patch
    }
}
