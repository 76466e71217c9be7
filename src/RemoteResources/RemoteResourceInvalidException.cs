using System;

namespace RemoteResources
{
    /// <summary>
    /// Exception that occures during remote resources updates and downloads if
    /// downloaded remote resource is invalid (for example <see cref="RemoteResourceBundle{TBundleId, TResource}.State"/> is <see cref="ProgressState.Error"/>).
    /// </summary>
    public class RemoteResourceInvalidException : RemoteResourceException
    {
        /// <summary>
        /// Initializes new instance of <see cref="RemoteResourceInvalidException"/> class.
        /// </summary>
        /// <param name="message">A messsage that describes the error.</param>
        public RemoteResourceInvalidException(string message) :
            base(message)
        { }

        /// <summary>
        /// Initializes new instance of <see cref="RemoteResourceInvalidException"/> class.
        /// </summary>
        /// <param name="message">A messsage that describes the error.</param>
        /// <param name="inner">The cause.</param>
        public RemoteResourceInvalidException(string message, Exception inner) :
            base(message, inner)
        { }
    }
}
