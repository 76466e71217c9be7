using System;

namespace RemoteResources
{
    /// <summary>
    /// Exception base for exceptions that may occure during remote resources updates and downloads.
    /// </summary>
    public class RemoteResourceException : Exception
    {
        /// <summary>
        /// Initializes new instance of <see cref="RemoteResourceException"/> class.
        /// </summary>
        /// <param name="message">A messsage that describes the error.</param>
        public RemoteResourceException(string message) :
            base(message)
        { }

        /// <summary>
        /// Initializes new instance of <see cref="RemoteResourceException"/> class.
        /// </summary>
        /// <param name="message">A messsage that describes the error.</param>
        /// <param name="inner">The cause.</param>
        public RemoteResourceException(string message, Exception inner) :
            base(message, inner)
        { }
    }
}
