using System.Collections.Generic;

namespace Messaging
{
    /// <summary>
    /// Extra headers sent when a connection is made.
    /// </summary>
    public interface IAdditionalDataProvider
    {
        IReadOnlyDictionary<string, string> AdditionalHeaders { get; }
    }
}
