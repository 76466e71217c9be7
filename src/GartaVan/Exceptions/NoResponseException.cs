/*
 * Exception whose only constructor requires both a message and the inner exception that caused it.
 */
using System;

namespace GartaVan.Exceptions
{
    public class NoResponseException : Exception
    {       
        public NoResponseException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
