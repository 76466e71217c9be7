using System;

namespace RemoteResources
{
    /// <summary>
    /// Exception that occures during remote resources updates and downloads if
    /// device disk space if not enough for downloading of specified resource.
    /// </summary>
    public class RemoteResourceLowDiskSpaceException : RemoteResourceException
    {
        /// <summary>
        /// Initializes new instance of <see cref="RemoteResourceLowDiskSpaceException"/> class.
        /// </summary>
        /// <param name="message">A messsage that describes the error.</param>
        public RemoteResourceLowDiskSpaceException(string message) :
            base(message)
        { }

        /// <summary>
        /// Initializes new instance of <see cref="RemoteResourceLowDiskSpaceException"/> class.
        /// </summary>
        /// <param name="message">A messsage that describes the error.</param>
        /// <param name="inner">The cause.</param>
        public RemoteResourceLowDiskSpaceException(string message, Exception inner) :
            base(message, inner)
        { }
    }
}
