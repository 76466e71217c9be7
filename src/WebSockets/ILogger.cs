/*
 * A logging sink that takes a level, a message and an exception, under a tag.
 */
using System;

namespace WebSockets
{
    public interface ILogger
    {
        string Tag { get; }

        void Log(LogLevel logLevel, string message, Exception ex);
    }
}
