// Stands in for Com.Facebook.HttpMethod: the method of a Graph API request.
namespace Com.Facebook
{
    public enum HttpMethod
    {
        Get,
        Post,
        Delete,
    }
}
