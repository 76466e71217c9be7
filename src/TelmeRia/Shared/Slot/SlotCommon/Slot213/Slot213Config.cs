using System.Collections.Generic;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Shared.Slot.SlotCommon.Slot199;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot213
{
    /// <summary>
    /// Settings of slot 213: the section "regular" of its custom config, its reel count, its scatter
    /// icons, the icon transformations of its overlay icons, the jackpot counting, the engine of the
    /// regular game and the shift of the rocks' start position. A missing key
    /// keeps its empty setting.
    /// </summary>
    public class Slot213Config : ICustomGameConfig, ITransformationConfig, IJackpotConfig
    {
        public Slot213RegularConfig Regular { get; private set; } = new Slot213RegularConfig();

        public int ReelsCount { get; private set; }

        public int[] ScatterIconIds { get; private set; } = new int[0];

        public IReadOnlyDictionary<int, int> TransformationIconsMapping { get; private set; } = new Dictionary<int, int>();

        public IReadOnlyDictionary<int, int> TransformationIconsTypeMapping { get; private set; } = new Dictionary<int, int>();

        public int StaticIconHeight { get; private set; }

        public int JackpotShiftDuration { get; private set; }

        public int JackpotCountingDelta { get; private set; }

        public int RegularEngineIndex { get; private set; }

        public int CorrectRockAppearPosition { get; private set; }

        public void Load(JObject json)
        {
            Regular = json.ReadObject("regular", () => new Slot213RegularConfig());
            ReelsCount = json.ReadInt("reelsCount", ReelsCount);
            ScatterIconIds = json.ReadArray("scatterIconIds", new int[0]);
            TransformationIconsMapping = json.ReadDictionary("transformationIconsMapping", new Dictionary<int, int>());
            TransformationIconsTypeMapping = json.ReadDictionary("transformationIconsTypeMapping", new Dictionary<int, int>());
            StaticIconHeight = json.ReadInt("staticIconHeight", StaticIconHeight);
            JackpotShiftDuration = json.ReadInt("jackpotShiftDuration", JackpotShiftDuration);
            JackpotCountingDelta = json.ReadInt("jackpotCountingDelta", JackpotCountingDelta);
            RegularEngineIndex = json.ReadInt("regularEngineIndex", RegularEngineIndex);
            CorrectRockAppearPosition = json.ReadInt("correctRockAppearPosition", CorrectRockAppearPosition);
        }
    }
}
