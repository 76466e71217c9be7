/*
 * Describes the game's layout on the multi-engine slot base. It sets a visible grid of 5 reels by
 * 4 lines, scatter icons 12 and 13, and wild icons 1, 20, 21 and 22. It adds a graphics parameter
 * set to Params and defines one reel mapping that covers the whole grid.
 */
using System.Collections.Generic;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using Monosyne;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot292;

public class Slot292SlotParams : MultiEngineSlotParams
{
    protected override Size ViewReelsSize => new(5, 4);
    public override SceneVersion SceneVersion => SceneVersion.V3;

    public Slot292SlotParams() : base(-1, -1)
    {
        // Scatter icons are set here and again in the graphics params below. Both lists hold 12
        // and 13, but they are separate objects, so a change to one does not reach the other.
        ScatterIcons = new List<IconDescr>
        {
            new(12),
            new(13),
        };
    }

    protected override void DefineSlotParams()
    {
        ReelCount = 5;
        LineCount = 4;

        Params.Add(GetSymbolGraphicsSlotParams());
    }

    private IGraphicsSlotParams GetSymbolGraphicsSlotParams()
    {
        return new DefaultGraphicsSlotParams
        {
            ResourceConvention = new MultiEngineResourceNameConvention(),
            LineCount = 4,
            ScatterIcons = new List<IconDescr>
            {
                new(12),
                new(13),
            },
            WildIcons = new List<IconDescr>
            {
                new(1),
                new(20),
                new(21),
                new(22)
            },
        };
    }

    public override IResourceNameConvention CreateResourceConvention()
    {
        return new MultiEngineResourceNameConvention();
    }

    protected override void DefineMapReels()
    {
        // The single mapping spans the full 5 by 4 rectangle. Its engine detector treats that
        // region as always active.
        ReelMappings.Add(new MultiEngineReelMapping(
            new Rectangle(ViewReelsSize),
            ViewReelsSize,
            new WinLinesMapping(1, 50),
            new AlwaysActiveEngineDetector()
        ));
    }
}
