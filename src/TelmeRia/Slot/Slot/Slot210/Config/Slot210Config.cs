/*
 * Holds the per-reel stop order and delay arrays for two-hole and three-hole reel anticipation,
 * loaded from JSON.
 */
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot210.Config
{
    internal class Slot210Config : ICustomGameConfig
    {
        public int[] TwoHolesStopOrder { get; set; }
        public int[] TwoHolesOpenReelDelays { get; set; }
        public int[] ThreeHolesStopOrder { get; set; }
        public int[] ThreeHolesOpenReelDelays { get; set; }

        public void Load(JObject json)
        {
            // The last argument is the fallback array. The stop-order arrays list reel ids in
            // stopping order. The delay arrays are indexed by reel id, not by position in the stop
            // order.
            TwoHolesStopOrder = JsonUtils.ReadArray(json, "twoHolesStopOrder", new[] { 1, 3, 0, 2, 4 });
            // The JSON key drops the word "Open" that appears in the property name.
            TwoHolesOpenReelDelays = JsonUtils.ReadArray(json, "twoHolesReelDelays", new[] { 1000, 2500, 300, 1000, 300 });
            ThreeHolesStopOrder = JsonUtils.ReadArray(json, "threeHolesStopOrder", new[] { 1, 3, 2, 0, 4 });
            ThreeHolesOpenReelDelays = JsonUtils.ReadArray(json, "threeHolesReelDelays", new[] { 1000, 100, 1500, 1000, 1000 });
        }


    }
}
