/*
 * Central place to get loggers. Every tag goes through a replaceable factory, which by default
 * returns LoggerStub instances that drop all output.
 */
#define SILVERLIGHT
#define ANDROID
#define IOS
#define PPL_PCL

using System;

namespace WebSockets
{
    public static class LogManager
    {
        public static ILogger GetLogger(string tag)
        {
            return LoggerFactoryFunc(tag);
        }

        /// <summary>
        /// Replace this before any logger is fetched; loggers already handed out keep the old
        /// implementation.
        /// </summary>
        public static Func<string, ILogger> LoggerFactoryFunc { get; set; } = (tag) =>
        {
            return new LoggerStub()
            {
                Tag = tag
            };
        };
    }
}
