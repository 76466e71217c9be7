/*
 * Extends the base jackpot config with left and right quest sections, a bonus game and slot
 * settings. Load reads the base settings first. Both quest properties are typed as the shared
 * quest interface but default to different classes with separate progress ids.
 */
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.SlotCommon.Slot223
{
    public class Slot223Config : Slot125JackpotConfig
    {
        public ISlot223QuestConfig LeftQuest { get; private set; } = new Slot223LeftQuestConfig();

        public ISlot223QuestConfig RightQuest { get; private set; } = new Slot223RightQuestConfig();

        public Slot223BonusGameConfig BonusGame { get; private set; } = new Slot223BonusGameConfig();

        public Slot223SlotConfig Slot { get; private set; } = new Slot223SlotConfig();
        
        public override void Load(JObject json)
        {
            base.Load(json);

            // BonusGame is not replaced: the existing instance loads itself from the nested
            // "bonusGame" object, with its own defaults.
            BonusGame.Load(json.Value<JObject>("bonusGame"));
            LeftQuest = json.ReadObject("leftQuest", () => new Slot223LeftQuestConfig());
            RightQuest = json.ReadObject("rightQuest", () => new Slot223RightQuestConfig());
            Slot = json.ReadObject("slot", () => new Slot223SlotConfig());
        }
    }
}
