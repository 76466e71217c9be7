/*
 * Subtype of AuthorizationFailedException that only forwards its message and optional inner
 * exception, so catch blocks for AuthorizationFailedException or CommunicationException receive it
 * too.
 */
using System;

namespace Nucleus.Authorization
{
    public class AuthorizationUnsuccessStatusCodeException : AuthorizationFailedException
    {
        public AuthorizationUnsuccessStatusCodeException(string message) : base(message)
        {
        }

        public AuthorizationUnsuccessStatusCodeException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
