/*
 * Loads the list of reel engine configs for one sub-game. The default config is loaded first, then
 * the sub-game's content folder is opened and its custom config JSON is cached per sub-game. The
 * slot game config is read either as a list of referenced files or as an inline gameConfigs array.
 * Each entry becomes a clone of the default config with its own JSON loaded over it.
 */
using System.Collections.Generic;
using TelmeRia.Content;
using TelmeRia.Shared.Slot.Config.NRE;
using Monosyne;
using Monosyne.Content;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Shared.Slot.MultiEngine
{
    public class MultiEngineConfigManager : SlotConfigManagerBase, IMultiEngineConfigManager
    {
        public IList<ReelsEngineConfig> GetMultiConfigs(Game game, int subGameId)
        {
            if (LoadDefaultConfig(game, subGameId, true))
                throw new Config.SlotConfigLoadingExeption($"Default config loading failed for {subGameId}!");
            return LoadMultiConfigs(game, subGameId);
        }

        private IList<ReelsEngineConfig> LoadMultiConfigs(Game game, int subGameId)
        {
            var contentPath = string.Format(GameCommonPattern, subGameId);
            using (var contentManager = CompositeContentManager.Build(game, null, contentPath, true))
            {
                var json = LoadJsonFromFile(contentManager, CustomGameConfig);
                // Only the first custom JSON seen for a sub-game id is cached, and later loads
                // don't replace it.
                if (json != null && !CustomConfigsJson.ContainsKey(subGameId))
                    CustomConfigsJson.Add(subGameId, json);
                json = LoadJsonFromFile(contentManager, SlotGameConfig);
                IList<ReelsEngineConfig> configs = LoadFromMultipleConfigs(contentManager, json);
                // The inline form is used only when the slot config has no references array.
                configs = configs ?? LoadFromSingleConfig(json);
                return configs;
            }
        }

        private IList<ReelsEngineConfig> LoadFromMultipleConfigs(IContentManager contentManager, JObject json)
        {
            var references = json.ReadArray<string>("references", (string[]) null);
            if (references == null)
                return null;
            var configs = new List<ReelsEngineConfig>();
            foreach (var referencePath in references)
            {
                // Reference paths are relative to the slot folder, and their order is kept in the
                // result.
                var currentJson = LoadJsonFromFile(contentManager, "slot/" + referencePath);
                configs.Add(CreateConfig(currentJson));
            }
            return configs;
        }

        private IList<ReelsEngineConfig> LoadFromSingleConfig(JObject json)
        {
            var configs = new List<ReelsEngineConfig>();

            // Expects a gameConfigs array whose items are JSON objects; the items keep their array
            // order.
            foreach (var children in json["gameConfigs"].Children())
            {
                var currentJson = (JObject) children;
                configs.Add(CreateConfig(currentJson));
            }
            return configs;
        }

        private ReelsEngineConfig CreateConfig(JObject json)
        {
            var config = _defaultConfig.Clone();
            config.Load(json);
            return config;
        }
    }
}
