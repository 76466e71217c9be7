/*
 * Flight config: a duration, feature ids keyed by icon id, and icon-with-key ids mapped to
 * icon-without-key ids.
 */
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot276
{
    public interface ISlot276FlyingConfig
    {
        int FlightDuration { get; }
        IDictionary<int, int> FeatureIdByIconId { get; }
        IDictionary<int, int> IconWithoutKeyIdByIconWithKeyId { get; }
    }
}
