/*
 * Declares ordering of version strings and, in the generic form, of whole resources.
 */
namespace RemoteResources
{
    public interface IVersionComparer
    {
        int CompareVersions(string versionA, string versionB);
    }

    public interface IVersionComparer<in TResource> : IVersionComparer
    {
        int Compare(TResource resourceA, TResource resourceB);
    }
}
