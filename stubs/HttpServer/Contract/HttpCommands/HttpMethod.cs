// Stands in for HttpListener.Contract's HTTP methods: the ones the commands are registered under.
namespace HttpListener.Contract.HttpCommands
{
    public enum HttpMethod
    {
        Get,
        Post,
        Patch
    }
}
