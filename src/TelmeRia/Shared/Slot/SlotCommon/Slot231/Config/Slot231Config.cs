using System.Collections.Generic;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot231.Config
{
    /// <summary>
    /// Settings of slot 231 (and 257, which loads them under its own id) for its wheel bonus: the
    /// wheels, the outer ring first and the inner ring second, and the first prize id that belongs
    /// to the wheel (prizes below it belong to the picks). A missing key keeps its empty setting.
    /// </summary>
    public class Slot231Config : ICustomGameConfig
    {
        public IReadOnlyList<Slot231WheelConfig> Wheels { get; private set; } = new Slot231WheelConfig[0];

        public int FirstWheelPrizeId { get; private set; }

        public void Load(JObject json)
        {
            Wheels = json.ReadArray("wheels", new Slot231WheelConfig[0]);
            FirstWheelPrizeId = json.ReadInt("firstWheelPrizeId", FirstWheelPrizeId);
        }
    }
}
