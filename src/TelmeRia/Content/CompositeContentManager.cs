using Monosyne;
using Monosyne.Content;

namespace TelmeRia.Content
{
    /// <summary>
    /// Content manager of one package folder. When it may search its parent, an asset missing from
    /// the folder is looked up in the parent's folders.
    /// </summary>
    public class CompositeContentManager : ContentManager
    {
        private CompositeContentManager(Game game, IHierarchicContentManager parent, string rootDirectory)
            : base(game, parent, rootDirectory)
        {
        }

        public static CompositeContentManager Build(Game game, IHierarchicContentManager parent, string contentPath, bool searchParent)
        {
            return new CompositeContentManager(game, searchParent ? parent : null, contentPath);
        }
    }
}
