using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot276
{
    /// <summary>
    /// The flying icons of slot 276: how long one flies, the feature of each icon and the icon a
    /// key icon becomes once its key has flown.
    /// </summary>
    public class Slot276FlyingConfig : ISlot276FlyingConfig
    {
        public int FlightDuration { get; set; }

        public IDictionary<int, int> FeatureIdByIconId { get; set; } = new Dictionary<int, int>();

        public IDictionary<int, int> IconWithoutKeyIdByIconWithKeyId { get; set; } = new Dictionary<int, int>();
    }
}
