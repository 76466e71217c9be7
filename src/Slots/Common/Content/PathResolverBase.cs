namespace Slots.Common.Content
{
    /// <summary>
    /// The platform's paths; each platform names its own fonts.
    /// </summary>
    public abstract class PathResolverBase : IPathResolver
    {
        public abstract string[] Fonts { get; }
    }
}
