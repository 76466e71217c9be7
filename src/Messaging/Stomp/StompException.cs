/*
 * Exception for STOMP errors, carrying only a message.
 */
using System;

namespace Messaging.Stomp
{
    public class StompException : Exception
    {
        public StompException(string message) : base(message)
        {
        }
    }
}
