/*
 * ILogger implementation carrying a tag string. The DEBUG symbol is defined at the top of the
 * file, so the Conditional("DEBUG") method compiles in here.
 */
#define DEBUG

using System;
using System.Diagnostics;
using System.Globalization;

namespace WebSockets
{
    public sealed class DebugOutputLogger : ILogger
    {
        public string Tag { get; set; }

        public void Log(LogLevel logLevel, string message, Exception ex)
        {
        }

        [Conditional("DEBUG")]
        private void LogInternal(LogLevel logLevel, string message, Exception ex)
        {
            
            // Format "[time] |level| |tag| message": time uses the invariant culture and the level
            // is right-aligned in 5 characters.
            var debugMessage = string.Format("[{0}] |{1,5}| |{2}| {3}",
                DateTime.Now.ToString(CultureInfo.InvariantCulture), logLevel, Tag, message);
            if (ex != null)
            {
                debugMessage += ex;
            }
        }
    }
}
