using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Slot.Common.Infra;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Shared.Slot.Config.NRE
{
    /// <summary>
    /// The reel engine config of a machine, read from its game config JSON. Sections are keyed by the
    /// property names ("staticConfig", "regularSpinConfig", "mapper", "spinConfigs", ...); a key left out
    /// keeps the value the config already has, so a loaded clone of the default only overrides what the
    /// JSON sets.
    /// </summary>
    public class ReelsEngineConfig : IGameConfig
    {
        private static readonly JsonSerializerSettings CloneSettings =
            new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };

        public ReelsStaticConfig StaticConfig { get; set; } = new ReelsStaticConfig();
        public ReelsAnticipationConfig AnticipationConfig { get; set; } = new ReelsAnticipationConfig();
        public ReelsSpinConfig RegularSpinConfig { get; set; } = new ReelsSpinConfig();
        public ReelsSpinConfig FreeSpinConfig { get; set; } = new ReelsSpinConfig();
        public ReelsSpinConfig ReSpinConfig { get; set; } = new ReelsSpinConfig();

        /// <summary>
        /// The name of the spin config used in each slot state.
        /// </summary>
        public Dictionary<SlotState, string> Mapper { get; set; } = new Dictionary<SlotState, string>();
        public Dictionary<string, ReelsSpinConfig> SpinConfigs { get; set; } = new Dictionary<string, ReelsSpinConfig>();

        IStaticConfig IGameConfig.StaticConfig => StaticConfig;
        IAnticipationConfig IGameConfig.AnticipationConfig => AnticipationConfig;
        ISpinConfig IGameConfig.RegularSpinConfig => RegularSpinConfig;
        ISpinConfig IGameConfig.FreeSpinConfig => FreeSpinConfig;
        ISpinConfig IGameConfig.ReSpinConfig => ReSpinConfig;
        IReadOnlyDictionary<SlotState, string> IGameConfig.Mapper => Mapper;
        IReadOnlyDictionary<string, ISpinConfig> IGameConfig.SpinConfigs =>
            SpinConfigs.ToDictionary(pair => pair.Key, pair => (ISpinConfig) pair.Value);

        /// <summary>
        /// Sets what the JSON holds over the current values; a section given in part keeps its other values.
        /// </summary>
        public void Load(JObject json)
        {
            using (var reader = json.CreateReader())
                JsonSerializer.CreateDefault().Populate(reader, this);
        }

        public ReelsEngineConfig Clone()
        {
            return JsonConvert.DeserializeObject<ReelsEngineConfig>(JsonConvert.SerializeObject(this), CloneSettings);
        }
    }
}
