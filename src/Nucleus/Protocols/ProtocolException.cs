/*
 * Exception for protocol-level failures, built from a message and, optionally, the exception that
 * caused it.
 */
using System;

namespace Nucleus.Protocols
{
    public class ProtocolException : CommunicationException
    {
        public ProtocolException(string message) : base(message)
        {
        }

        public ProtocolException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
