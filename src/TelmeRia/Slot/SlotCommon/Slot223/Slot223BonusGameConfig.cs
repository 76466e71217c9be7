/*
 * Bonus game settings that load themselves from JSON: a map from int keys to state strings, plus a
 * min/max idle animation interval.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.SlotCommon.Slot223
{
    public class Slot223BonusGameConfig : ICustomGameConfig
    {
        public IReadOnlyDictionary<int, string> QuestWinIconsStates { get; private set; }

        public int IdleAnimationMinInterval { get; private set; } = 5000;

        public int IdleAnimationMaxInterval { get; private set; } = 7000;

        /// <summary>
        /// Private setters leave only the initializers and Load to set these. Load passes the same
        /// 5000 and 7000 defaults as the initializers. QuestWinIconsStates gets null as its default
        /// and is null before Load.
        /// </summary>
        public void Load(JObject json)
        {
            QuestWinIconsStates = json.ReadDictionary<int, string>("questWinIconsStates", null);
            IdleAnimationMinInterval = json.ReadInt("idleAnimationMinInterval", 5000);
            IdleAnimationMaxInterval = json.ReadInt("idleAnimationMaxInterval", 7000);
        }
    }
}
