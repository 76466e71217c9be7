/*
 * Subtype of AuthorizationFailedException that only forwards its message and optional inner
 * exception, so handlers for either base type also catch it.
 */
using System;

namespace Nucleus.Authorization
{
    public class AuthorizationRetriesFailedException : AuthorizationFailedException
    {
        public AuthorizationRetriesFailedException(string message) : base(message)
        {
        }

        public AuthorizationRetriesFailedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
