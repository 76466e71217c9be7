// Stands in for Mono.Security.Interface.AlertLevel (TLS alert levels, RFC 5246 7.2).
namespace Mono.Security.Interface
{
    public enum AlertLevel : byte
    {
        Warning = 1,
        Fatal = 2
    }
}
