/*
 * A single-method logging contract plus the six severity levels it accepts.
 */
namespace ClientLibraries.Common.Logger
{
    public interface ILogger
    {
        void Log(LogLevel logLevel, string message);
    }

    public enum LogLevel
    {
        Trace,
        Debug,
        Info,
        Warn,
        Error,
        Fatal,
    }
}
