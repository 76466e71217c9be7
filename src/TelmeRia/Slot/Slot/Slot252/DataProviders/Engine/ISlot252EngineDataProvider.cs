/*
 * Read-only Slot252 engine data: engine id lists per mode, respin reel engines and candidate icons
 * per engine group.
 */
using System.Collections.Generic;
using TelmeRia.Core;

namespace TelmeRia.Slot.Slot.Slot252.DataProviders.Engine
{
    internal interface ISlot252EngineDataProvider
    {
        IReadOnlyList<int> RegularEnginesIds { get; }
        IReadOnlyList<int> FreeSpinEnginesIds { get; }
        IReadOnlyList<int> FreeSpinGiantEnginesIds { get; }
        IReadOnlyList<int> RespinEnginesIds { get; }
        IReadOnlyList<int> RespinGiantEnginesIds { get; }

        IReadOnlyList<ReelEngine> RespinReelEngines { get; }
        IReadOnlyList<ReelEngine> GiantRespinReelEngines { get; }
        
        /// <summary>
        /// Keys are lists, so under a default comparer a lookup matches only the same list
        /// instance, not an equal list.
        /// </summary>
        IReadOnlyDictionary<IReadOnlyList<int>, IList<int>> RandomIconsByEngine { get; }
    }
}
