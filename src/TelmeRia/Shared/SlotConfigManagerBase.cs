using System.Collections.Generic;
using System.IO;
using TelmeRia.Content;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using Monosyne;
using Monosyne.Content;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Shared
{
    /// <summary>
    /// Reads a machine's configs from its common package ("game{id}_common"): the reel engine config
    /// (slot/gameConfig.json) and the game's own custom config (slot/customGameConfig.json), whose JSON is
    /// cached per sub game.
    /// </summary>
    public abstract class SlotConfigManagerBase
    {
        protected const string GameCommonPattern = "game{0}_common";
        protected const string SlotGameConfig = "slot/gameConfig.json";
        protected const string CustomGameConfig = "slot/customGameConfig.json";

        protected readonly Dictionary<int, JObject> CustomConfigsJson = new Dictionary<int, JObject>();
        protected ReelsEngineConfig _defaultConfig;

        private readonly Game _game;

        protected SlotConfigManagerBase()
        {
        }

        protected SlotConfigManagerBase(Game game)
        {
            _game = game;
        }

        /// <summary>
        /// Reads the machine's game config into a fresh default config (a multi engine file holds the
        /// engines' configs instead, so it only has to be there) and caches the custom config JSON.
        /// Returns true when the game config file is missing, that is when loading failed.
        /// </summary>
        protected bool LoadDefaultConfig(Game game, int subGameId, bool multiEngine)
        {
            _defaultConfig = new ReelsEngineConfig();
            using (var contentManager = CompositeContentManager.Build(game, null, string.Format(GameCommonPattern, subGameId), true))
            {
                var json = LoadJsonFromFile(contentManager, SlotGameConfig);
                if (json == null)
                    return true;
                if (!multiEngine)
                    _defaultConfig.Load(json);
                CacheCustomConfig(contentManager, subGameId);
                return false;
            }
        }

        /// <summary>
        /// A new config filled from the sub game's custom config JSON, read from its package when not cached
        /// yet; with no such file the config keeps its own defaults.
        /// </summary>
        public T LoadCustomConfig<T>(int subGameId) where T : ICustomGameConfig, new()
        {
            if (!CustomConfigsJson.ContainsKey(subGameId) && _game != null)
                using (var contentManager = CompositeContentManager.Build(_game, null, string.Format(GameCommonPattern, subGameId), true))
                    CacheCustomConfig(contentManager, subGameId);
            var config = new T();
            if (CustomConfigsJson.TryGetValue(subGameId, out var json))
                config.Load(json);
            return config;
        }

        /// <summary>
        /// Parses the file at the path under the manager's folder, or under its parents' when it is not
        /// there; null when no folder has it.
        /// </summary>
        protected JObject LoadJsonFromFile(IContentManager contentManager, string path)
        {
            for (var manager = contentManager; manager != null; manager = (manager as IHierarchicContentManager)?.Parent)
            {
                var file = Path.Combine(manager.RootDirectory, path);
                if (File.Exists(file))
                    return JObject.Parse(File.ReadAllText(file));
            }
            return null;
        }

        private void CacheCustomConfig(IContentManager contentManager, int subGameId)
        {
            var json = LoadJsonFromFile(contentManager, CustomGameConfig);
            if (json != null && !CustomConfigsJson.ContainsKey(subGameId))
                CustomConfigsJson.Add(subGameId, json);
        }
    }
}
