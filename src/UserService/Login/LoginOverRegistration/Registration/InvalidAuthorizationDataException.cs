/*
 * Exception type carrying no message, data or inner exception.
 */
using System;

namespace UserService.Login.LoginOverRegistration.Registration
{
    public class InvalidAuthorizationDataException : Exception
    {
        public InvalidAuthorizationDataException()
        {
        }
    }
}
