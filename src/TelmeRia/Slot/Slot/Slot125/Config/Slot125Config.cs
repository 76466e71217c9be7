/*
 * Game config that extends the jackpot config with arrays of icon ids: fake, regular and golden
 * icons for regular spins and free spins. Each array is read from its own JSON key after the base
 * fields load.
 */
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot125.Config
{
    public class Slot125Config : Slot125JackpotConfig
    {
        public int[] RegularSpinFakeIcons { get; private set; }
        public int[] FreeSpinsFakeIcons { get; private set; }
        public int[] RegularIcons { get; private set; }
        public int[] RegularSpinRegularIcons { get; private set; }
        public int[] RegularSpinGoldenIcons { get; private set; }
        public int[] RegularSpinFakeGoldenIcons { get; private set; }
        public int[] FreeSpinRegularIcons { get; private set; }
        public int[] FreeSpinGoldenIcons { get; private set; }

        public override void Load(JObject json)
        {
            // The base config loads first. Each array then reads the key whose name is its
            // property name in camel case. Because the setters are private, Load is the only place
            // these arrays are assigned.
            base.Load(json);
            RegularSpinFakeIcons = JsonUtils.ReadArray<int>(json, "regularSpinFakeIcons");
            FreeSpinsFakeIcons = JsonUtils.ReadArray<int>(json, "freeSpinsFakeIcons");
            RegularIcons = JsonUtils.ReadArray<int>(json, "regularIcons");
            RegularSpinRegularIcons = JsonUtils.ReadArray<int>(json, "regularSpinRegularIcons");
            RegularSpinGoldenIcons = JsonUtils.ReadArray<int>(json, "regularSpinGoldenIcons");
            RegularSpinFakeGoldenIcons = JsonUtils.ReadArray<int>(json, "regularSpinFakeGoldenIcons");
            FreeSpinRegularIcons = JsonUtils.ReadArray<int>(json, "freeSpinRegularIcons");
            FreeSpinGoldenIcons = JsonUtils.ReadArray<int>(json, "freeSpinGoldenIcons");
        }
    }
}
