using System;

namespace Core
{
    /// <summary>
    /// A failure the app itself detects (an answer it cannot use, a state that should not occur); callers catch it
    /// to log and carry on.
    /// </summary>
    public class AppException : Exception
    {
        public AppException(string message) : base(message)
        {
        }
    }
}
