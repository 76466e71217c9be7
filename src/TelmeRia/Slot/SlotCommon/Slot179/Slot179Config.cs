using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.SlotCommon.Slot179
{
    /// <summary>
    /// Settings of slot 179: the jackpot settings it shares with slot 125, and the sections
    /// "progressive" and "monsterBook" of its custom config. A missing section keeps its empty
    /// settings.
    /// </summary>
    public class Slot179Config : Slot125JackpotConfig
    {
        public Slot179ProgressiveConfig Progressive { get; private set; } = new Slot179ProgressiveConfig();

        public Slot179MonsterBookConfig MonsterBook { get; private set; } = new Slot179MonsterBookConfig();

        public override void Load(JObject json)
        {
            base.Load(json);
            Progressive = json.ReadObject("progressive", () => new Slot179ProgressiveConfig());
            MonsterBook = json.ReadObject("monsterBook", () => new Slot179MonsterBookConfig());
        }
    }
}
