/*
 * Maps integer jackpot indexes to NamedJackpot values for lookup.
 */
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.Components.Jackpot
{
    public interface IJackpotMappingConfig
    {
        IDictionary<int, NamedJackpot> JackpotIndexNames { get; }
    }
}
