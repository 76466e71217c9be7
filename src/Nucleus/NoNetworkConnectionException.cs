/*
 * Defines a CommunicationException subtype, with a message and an optional inner exception, which
 * the send loop's CommunicationException handler also catches.
 */
using System;

namespace Nucleus
{
    public class NoNetworkConnectionException : CommunicationException
    {
        public NoNetworkConnectionException(string message) : base(message)
        {
        }

        public NoNetworkConnectionException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
