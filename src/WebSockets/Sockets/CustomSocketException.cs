/*
 * Wraps socket failures in an exception that can carry an optional CustomSocketError code, which
 * Error exposes and ToString prepends as a formatted line before the base exception text when
 * present.
 */
using System;

namespace WebSockets.Sockets
{
    public class CustomSocketException : Exception
    {
        private const string SocketErrorFormat = "Socket error occured: {0}";

        /// <summary>
        /// Stays null when the exception is built from another exception or from a message alone,
        /// so ToString falls back to the base text.
        /// </summary>
        private readonly CustomSocketError? _error;

        /// <summary>
        /// Reuses the inner exception's message and leaves the error code null.
        /// </summary>
        public CustomSocketException(Exception e) : base(e.Message, e)
        {
        }

        public CustomSocketException(CustomSocketError error) :
           base(string.Format(SocketErrorFormat, error.ToString()))
        {
            _error = error;
        }

        public CustomSocketException(string message, CustomSocketError? error) : base(message)
        {
            _error = error;
        }

        public CustomSocketException(string message, Exception innerException, CustomSocketError? error) : base(message, innerException)
        {
            _error = error;
        }

        internal CustomSocketException(string message, Exception innerException) : base(message, innerException)
        {

        }

        public CustomSocketError? Error
        {
            get
            {
                return _error;
            }
        }

        public override string ToString()
        {
            // Without a code, the output is exactly the base exception's text.
            if (!_error.HasValue)
            {
                return base.ToString();
            }

            return String.Format(SocketErrorFormat, _error.Value.ToString()) + Environment.NewLine + base.ToString();
        }
    }
}
