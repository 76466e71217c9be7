/*
 * Log severities, numbered upward from Trace to Fatal.
 */
namespace WebSockets
{
    public enum LogLevel
    {
        Trace,
        Debug,
        Info,
        Warn,
        Error,
        Fatal
    }
}
