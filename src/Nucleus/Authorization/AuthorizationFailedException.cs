/*
 * Exception for a failed authorization; because it derives from CommunicationException, any
 * handler for that base type also catches it.
 */
using System;

namespace Nucleus.Authorization
{
    public class AuthorizationFailedException : CommunicationException
    {
        public AuthorizationFailedException(string message)
            : base(message)
        { }

        public AuthorizationFailedException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
