using System;

namespace Slots.Common.Exceptions
{
    /// <summary>
    /// A resource (a scene, a popup's file) that could not be loaded.
    /// </summary>
    public class ResourceException : Exception
    {
        public ResourceException(string message) : base(message)
        {
        }
    }
}
