using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.SlotCommon.Slot125.Config
{
    /// <summary>
    /// The jackpot settings that the configs of slot 125 and the games built on it share. Keys are
    /// camelCase; a missing key keeps the default.
    /// </summary>
    public class Slot125JackpotConfig : ICustomGameConfig, IJackpotConfig
    {
        public int JackpotShiftDuration { get; private set; } = 100;

        public int JackpotCountingDelta { get; private set; } = 300;

        public int VisibleCharactersLeft { get; private set; }

        public int VisibleCharactersRight { get; private set; }

        public virtual void Load(JObject json)
        {
            JackpotShiftDuration = JsonUtils.ReadInt(json, "jackpotShiftDuration", JackpotShiftDuration);
            JackpotCountingDelta = JsonUtils.ReadInt(json, "jackpotCountingDelta", JackpotCountingDelta);
            VisibleCharactersLeft = JsonUtils.ReadInt(json, "visibleCharactersLeft", VisibleCharactersLeft);
            VisibleCharactersRight = JsonUtils.ReadInt(json, "visibleCharactersRight", VisibleCharactersRight);
        }
    }
}
