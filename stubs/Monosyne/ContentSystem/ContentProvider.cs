// Stand-in for the content system's content provider: each package it opens has a content manager under the
// provider's own, rooted at the package's path.
using Monosyne;
using Monosyne.Content;

namespace ContentSystem
{
    public class ContentProvider : IContentProvider
    {
        private readonly Game _game;
        private readonly ContentManager _root;

        public ContentProvider(Game game, string rootDirectory)
        {
            _game = game;
            _root = new ContentManager(game, null, rootDirectory);
        }

        public ContentNode Get(string path)
        {
            return new ContentNode(path, new ContentManager(_game, _root, System.IO.Path.Combine(_root.RootDirectory, path)));
        }

        public void Dispose()
        {
            _root.Dispose();
        }
    }
}
