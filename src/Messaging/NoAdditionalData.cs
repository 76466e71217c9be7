using System.Collections.Generic;

namespace Messaging
{
  /// <summary>
  /// An IAdditionalDataProvider that returns an empty IReadOnlyDictionary of headers
  /// </summary>
  public class NoAdditionalData : IAdditionalDataProvider
  {
    /// <summary>
    /// One shared empty instance is returned on every access, so callers must not cast it back to
    /// Dictionary and add to it.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, string> NoAdditionalHeaders = new Dictionary<string, string>(0);

    /// <summary>
    /// Returns an empty IReadOnlyDictionary of headers
    /// </summary>
    public IReadOnlyDictionary<string, string> AdditionalHeaders => NoAdditionalHeaders;
  }
}
