/*
 * Regular and respin reel engines, each set listed beside a read-only list of holder scene nodes.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot262.StickyIcons.Engine
{
    internal interface ISlot262EngineProvider
    {
        IReadOnlyList<ReelEngine> RegularReelEngines { get; }
        IReadOnlyList<AbstractNode> RegularReelEngineHolders { get; }
        
        IReadOnlyList<ReelEngine> RespinReelEngines { get; }
        IReadOnlyList<AbstractNode> RespinReelEngineHolders { get; }
    }
}
