namespace ReelsEngine
{
  /// <summary>
  /// Represents class that exposes EntityCacheMappingSystem as IEntityCache
  /// </summary>
  public interface IEntityCacheProvider
  {
    /// <summary>
    /// Exposes the mapping system through the cache interface.
    /// </summary>
    IEntityCache EntityCache { get; }
  }
}
