/*
 * Reel engine mappings for Slot252: plain and giant lists, mapping lists looked up by jackpot and
 * by zone, icon enumerators per zone, and jackpot mappings. Every member is get-only and typed as
 * a read-only collection.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot252.DataProviders.Mappings
{
    internal interface ISlot252MappingsDataProvider
    {
        IReadOnlyList<Slot252ReelEngineMapping> ReelEnginesMappings { get; }
        IReadOnlyList<Slot252ReelEngineMapping> ReelEnginesGiantMappings { get; }
        
        IReadOnlyDictionary<int, IReadOnlyList<Slot252ReelEngineMapping>> ReelEnginesByJackpotMappings { get; }
        IReadOnlyDictionary<int, IReadOnlyList<Slot252ReelEngineMapping>> ReelEnginesByZoneMappings { get; }
        IReadOnlyDictionary<int, IReadOnlyList<IconEnumerator.Slot252IconEnumerator>> IconEnumeratorByZoneMappings { get; }

        IReadOnlyList<Slot252JackpotMapping> JackpotMappings { get; }
    }
}
