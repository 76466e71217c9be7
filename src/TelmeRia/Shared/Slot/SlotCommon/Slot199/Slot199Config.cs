using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using System.Collections.Generic;
using Monosyne;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot199
{
    /// <summary>
    /// Settings of slot 199: the sections "regular" and "reSpins" of its custom config, its regular
    /// engine, the size of an overlay icon, and the delays (in milliseconds) after the overlay
    /// animations and of a particle's flight; the market's features by name and by card id. A
    /// missing section keeps its empty settings.
    /// </summary>
    public class Slot199Config : ICustomGameConfig, IMarketFeaturesConfig
    {
        public Slot199RegularConfig Regular { get; private set; } = new Slot199RegularConfig();

        public Slot199ReSpinsConfig ReSpins { get; private set; } = new Slot199ReSpinsConfig();

        public int RegularEngineIndex { get; private set; }

        public Vector2D SymbolSize { get; private set; }

        public int AfterAnimationDelay { get; private set; }

        public int ParticleFlyDuration { get; private set; }

        public IReadOnlyDictionary<string, int> FeaturesMapping { get; private set; } = new Dictionary<string, int>();

        public IReadOnlyDictionary<int, string> FeaturesCardMapping { get; private set; } = new Dictionary<int, string>();

        public void Load(JObject json)
        {
            Regular = json.ReadObject("regular", () => new Slot199RegularConfig());
            ReSpins = json.ReadObject("reSpins", () => new Slot199ReSpinsConfig());
            RegularEngineIndex = json.ReadInt("regularEngineIndex", RegularEngineIndex);
            SymbolSize = json.ReadObject("symbolSize", () => SymbolSize);
            AfterAnimationDelay = json.ReadInt("afterAnimationDelay", AfterAnimationDelay);
            ParticleFlyDuration = json.ReadInt("particleFlyDuration", ParticleFlyDuration);
            FeaturesMapping = json.ReadObject("featuresMapping", () => new Dictionary<string, int>());
            FeaturesCardMapping = json.ReadObject("featuresCardMapping", () => new Dictionary<int, string>());
        }
    }
}
