/*
 * Loads mini-game scenes through content nodes from the content provider, opening one node per
 * folder and caching it until Dispose. LoadScene splits the path into folder and file name, loads
 * the scene through that folder's content manager, and initialises it before returning. Load does
 * this for the package name, when one is given. BuildScene and LoadResource throw
 * NotSupportedException, and both Clear overloads do nothing, so nodes are released only by
 * Dispose.
 */
using TelmeRia.Shared;
using ContentSystem;
using MinigameEngine.Infrastructure.Interface;
using Monosyne;
using Monosyne.Components;
using Monosyne.Content;
using Monosyne.Resource.Scene.V2;
using Slots.Common.Utils;
using System.Collections.Generic;
using System.IO;
using XLog;

namespace TelmeRia.Minigame.MiniGamePluginV3
{
    public class MinigameResourceManager : IResourceManager
    {

        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("MinigameResourceManager");

        private readonly Game _game;
        private readonly IContentProvider _contentProvider;
        private readonly string _packageName;
        private readonly Dictionary<string, ContentNode> _nodes = new Dictionary<string, ContentNode>();

        public MinigameResourceManager(Game game, IContentProvider contentProvider, string packageName)
        {
            _game = game;
            _contentProvider = contentProvider;
            _packageName = packageName;
        }

        public void Load()
        {
            // A null package name means there is no root scene to load.
            if(_packageName != null)
            {
                LoadScene(_packageName);
            }
        }

        public GameComponent BuildScene(SceneResource source)
        {
            throw new System.NotSupportedException("MinigameResourceManager.BuildScene");
        }

        public SceneResource LoadResource(string sceneFile)
        {
            throw new System.NotSupportedException("MinigameResourceManager.LoadResource");
        }

        /// <summary>
        /// The folder part chooses the cached content node; only the file name is passed to
        /// Utils.Load.
        /// </summary>
        public GameComponent LoadScene(string sceneFile, string key = "root")
        {
            Log.Info(LogCategory.BaseGame.Slots, "Load scene: " + sceneFile);
            var folderPath = PathUtils.GetFolderPath(sceneFile);
            var fileName = Path.GetFileName(sceneFile);
            var scene = Utils.Load(GetContentManager(folderPath), fileName);
            scene.Initialize();
            return scene;
        }

        public void Clear(string path)
        {
        }

        public void Clear(GameComponent sceneFile)
        {
        }

        private IContentManager GetContentManager(string path)
        {
            if (!_nodes.ContainsKey(path))
            {
                var node = _contentProvider.Get(path);
                _nodes[path] = node;
            }
            return _nodes[path].ContentManager;
        }

        /// <summary>
        /// Disposes every cached node but leaves them in the dictionary; the content provider
        /// itself is disposed by the plugin.
        /// </summary>
        public void Dispose()
        {
            foreach (var pair in _nodes)
            {
                pair.Value.Dispose();
            }
        }
    }
}
