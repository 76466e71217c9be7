/*
 * Lets an implementer receive a settable EntityCacheMappingSystem reference.
 */
namespace ReelsEngine.Systems
{
  public interface IEntityCacheSystemAware
  {
    EntityCacheMappingSystem EntityCacheMappingSystem { get; set; }
  }
}
