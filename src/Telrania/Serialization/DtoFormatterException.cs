/*
 * Declares an exception carrying a message and, optionally, an inner exception, both passed
 * straight to the base Exception constructors.
 */
using System;

namespace Telrania.Serialization
{
    public class DtoFormatterException : Exception
    {
        public DtoFormatterException(string message) : base(message)
        {
        }

        public DtoFormatterException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
