// Stands in for HttpListener.Contract's command key: a path and an HTTP method, equal when both are.
namespace HttpListener.Contract.HttpCommands
{
    public sealed record HttpCommand(string Path, string Method);
}
