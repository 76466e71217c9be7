// Stand-in for the content system's ContentSystem.ContentNode: a content package opened by the content provider,
// with the content manager that loads from it.
using System;
using Monosyne.Content;

namespace ContentSystem
{
    public class ContentNode : IDisposable
    {
        public ContentNode(string path, IHierarchicContentManager contentManager)
        {
            Path = path;
            ContentManager = contentManager;
        }

        public string Path { get; }

        public IHierarchicContentManager ContentManager { get; }

        public void Dispose()
        {
            ContentManager.Dispose();
        }
    }
}
