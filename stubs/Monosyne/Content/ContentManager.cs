// Stand-in for the engine's content manager. There are no scene files: a scene loaded by it is a blank scene
// (a node or scene object of the asked type, Blank, named after the asset) whose children are made when first looked
// up; an XML document is read from the file of its name in the package's folder of the platform's assets, or else
// from the parent's; any other asset is a fresh object of the asked type. Each load gives a new object.
using System;
using System.IO;
using Monosyne.Components;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;

namespace Monosyne.Content
{
    public class ContentManager : IHierarchicContentManager
    {
        public ContentManager(Game game, IHierarchicContentManager parent, string rootDirectory)
        {
            Game = game;
            Parent = parent;
            RootDirectory = rootDirectory;
        }

        public Game Game { get; }

        public IHierarchicContentManager Parent { get; }

        public string RootDirectory { get; }

        public bool IsDisposed { get; private set; }

        public T Load<T>(string assetName)
        {
            if (IsDisposed) throw new ObjectDisposedException(nameof(ContentManager));
            var type = typeof(T);
            if (type == typeof(Xml.Xml)) return (T) (object) LoadXml(assetName);
            if (type.IsAssignableFrom(typeof(ControlNode))) type = typeof(ControlNode);
            else if (type.IsAssignableFrom(typeof(SceneObject))) type = typeof(SceneObject);
            if (!typeof(GameComponent).IsAssignableFrom(type)) return (T) Activator.CreateInstance(type);
            var component = (GameComponent) Activator.CreateInstance(type, Game);
            component.Id = assetName;
            if (component is AbstractNode node) node.Blank = true;
            if (component is SceneObject sceneObject) sceneObject.Blank = true;
            return (T) (object) component;
        }

        private Xml.Xml LoadXml(string assetName)
        {
            try
            {
                using var stream = Game.Platform.FileSystem.AssetStorage.OpenRead(Path.Combine(RootDirectory, assetName));
                return Xml.Xml.Load(stream);
            }
            catch (FileNotFoundException) when (Parent != null)
            {
                return Parent.Load<Xml.Xml>(assetName);
            }
        }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}
