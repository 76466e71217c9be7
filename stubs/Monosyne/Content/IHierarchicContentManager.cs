// Stand-in for the engine's Monosyne.Content.IHierarchicContentManager: a content manager that falls back to its
// parent's for what its own folder lacks.
namespace Monosyne.Content
{
    public interface IHierarchicContentManager : IContentManager
    {
        IHierarchicContentManager Parent { get; }
    }
}
