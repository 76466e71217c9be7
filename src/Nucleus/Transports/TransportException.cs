/*
 * Marks failures in a transport. It adds no members beyond forwarding its message and inner
 * exception to the base class.
 */
using System;

namespace Nucleus.Transports
{
    public class TransportException : CommunicationException
    {
        public TransportException(string message) : base(message)
        {
        }

        public TransportException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
