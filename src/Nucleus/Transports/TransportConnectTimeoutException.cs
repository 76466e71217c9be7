using System;

namespace Nucleus.Transports
{
    /// <summary>
    /// Encapsulates exceptions that occur when connection to the server and transport is timed out
    /// </summary>
    public class TransportConnectTimeoutException : TransportException
    {
        /// <summary>
        /// Initializes a new instance of TransportConnectTimeoutException with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="transportType">Transport type that connection is timed out</param>
        public TransportConnectTimeoutException(TransportType transportType, string message) : base(message)
        {
            // Records which transport timed out so the caller can choose another.
            TransportType = transportType;
        }

        /// <summary>
        /// Initializes a new instance of TransportConnectTimeoutException with a specified error message and inner exception.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of this exception. If InnerException is not a null reference, the current exception is raised from within a catch block dealing with the inner exception.</param>
        /// <param name="transportType">Transport type that connection is timed out</param>
        public TransportConnectTimeoutException(TransportType transportType, string message, Exception innerException) : base(message, innerException)
        {
            // Same as above, keeping the underlying cause.
            TransportType = transportType;
        }

        /// <summary>
        /// The transport that was being connected when the time ran out.
        /// </summary>
        public TransportType TransportType { get; }
    }
}
