using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using TelmeRia.Minigame;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.SlotCommon.Slot125.Config;

namespace TelmeRia.Slot.SlotCommon.Slot171
{
    /// <summary>
    /// Settings of slot 171: the jackpot settings its builder hands out as IJackpotConfig, read as
    /// the games built on slot 125 read them (as Slot223Config does), and its bonus game's three jackpot wheels
    /// ("bonusGameWheelInfos": each wheel's index, sector count and spin timings, as MiniGame171 plays them).
    /// </summary>
    public class Slot171Config : Slot125JackpotConfig
    {
        public IList<WheelInfo> BonusGameWheelInfos { get; private set; }

        public override void Load(JObject json)
        {
            base.Load(json);
            BonusGameWheelInfos = json.ReadObject("bonusGameWheelInfos", () => BonusGameWheelInfos);
        }
    }
}
