using System;

namespace Nucleus.Transports
{
    /// <summary>
    /// Encapsulates exceptions that occur when connection to the server using a certain TransportType is not possible because the TransportType is not available or reachable
    /// </summary>
    public class TransportNotAvailableException : TransportException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TransportNotAvailableException"/> class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="transportType">Transport type that its not possible to connect</param>
        public TransportNotAvailableException(TransportType transportType, string message) : base(message)
        {
            // Records which transport could not be used so the caller can try the fallback.
            TransportType = transportType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TransportNotAvailableException"/> class with a specified error message and inner exception.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of this exception. If InnerException is not a null reference, the current exception is raised from within a catch block dealing with the inner exception.</param>
        /// <param name="transportType">Transport type that its not possible to connect</param>
        public TransportNotAvailableException(TransportType transportType, string message, Exception innerException) : base(message, innerException)
        {
            // Same as above, keeping the underlying cause.
            TransportType = transportType;
        }

        /// <summary>
        /// The transport type that could not be reached.
        /// </summary>
        public TransportType TransportType { get; }
    }
}
