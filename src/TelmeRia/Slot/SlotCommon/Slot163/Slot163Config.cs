using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.SlotCommon.Slot163
{
    /// <summary>
    /// Settings of slot 163 (and of the games that load its schema): the jackpot settings it shares
    /// with slot 125, and the sections "icons", "progressive", "randomWild" and "monsterBook" of
    /// its custom config. A missing section keeps its empty settings.
    /// </summary>
    public class Slot163Config : Slot125JackpotConfig
    {
        public Slot163IconsConfig Icons { get; private set; } = new Slot163IconsConfig();

        public Slot163ProgressiveConfig Progressive { get; private set; } = new Slot163ProgressiveConfig();

        public Slot163RandomWildConfig RandomWild { get; private set; } = new Slot163RandomWildConfig();

        public Slot163MonsterBookConfig MonsterBook { get; private set; } = new Slot163MonsterBookConfig();

        public override void Load(JObject json)
        {
            base.Load(json);
            Icons = json.ReadObject("icons", () => new Slot163IconsConfig());
            Progressive = json.ReadObject("progressive", () => new Slot163ProgressiveConfig());
            RandomWild = json.ReadObject("randomWild", () => new Slot163RandomWildConfig());
            MonsterBook = json.ReadObject("monsterBook", () => new Slot163MonsterBookConfig());
        }
    }
}
