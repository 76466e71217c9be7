/*
 * Sets up six engines, each 5 reels by 3 rows, on a view twice as wide and twice as tall. Engine
 * params and reel mappings are added in the same order, so indexes 0 and 1 are regular engines and
 * 2 to 5 are free-spin engines. Regular engines declare wild and scatter icons, free-spin engines
 * declare none. Every engine uses Slot141IconEnumerator.
 */
using System.Collections.Generic;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot141.Engine;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using Monosyne;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot141;

internal class Slot141SlotParams : MultiEngineSlotParams
{
    /// <summary>
    /// Gives a 10 by 6 view: two engines across of 5 reels each, and two engines down of 3 rows
    /// each.
    /// </summary>
    protected override Size ViewReelsSize => new(ReelCount * 2, LineCount * 2);

    public Slot141SlotParams()
        : base(reelCount: 5, lineCount: 3)
    {
        SceneVersion = SceneVersion.V3;
    }

    protected override void DefineSlotParams()
    {
        // This order sets the engine indexes, and DefineMapReels adds its mappings in the same
        // order.
        Params.Add(GetRegularReelSlotParams(LineCount));
        Params.Add(GetRegularReelSlotParams(LineCount));

        Params.Add(GetFreeSpinsReelSlotParams(LineCount));
        Params.Add(GetFreeSpinsReelSlotParams(LineCount));
        Params.Add(GetFreeSpinsReelSlotParams(LineCount));
        Params.Add(GetFreeSpinsReelSlotParams(LineCount));

        FooterType = FooterType.Big;
    }

    private IGraphicsSlotParams GetRegularReelSlotParams(int rowsCount)
    {
        var result = GetGraphicsSlotParam(rowsCount);

        result.WildIcons = new List<IconDescr>
        {
            new(2, length: 1),
            new(15, length: 1),
            new(17, length: 1)
        };

        result.ScatterIcons = new List<IconDescr>
        {
            new(Slot141Constants.FreeSpinsScatterIndex, length: 1),
            new(Slot141Constants.BonusScatterIndex, length: 1),
            new(Slot141Constants.AutoSpinScatterIndex, length: 1),
            new(Slot141Constants.RespinScatterIndex, length: 1)
        };

        return result;
    }

    private IGraphicsSlotParams GetFreeSpinsReelSlotParams(int rowsCount)
    {
        var result = GetGraphicsSlotParam(rowsCount);

        result.ScatterIcons = new List<IconDescr>(); // No scatter on FS

        return result;
    }

    private DefaultGraphicsSlotParams GetGraphicsSlotParam(int rowsCount)
    {
        return new DefaultGraphicsSlotParams
        {
            ReelCount = ReelCount,
            LineCount = rowsCount,
            ResourceConvention = new MultiEngineResourceNameConvention()
        };
    }

    protected override void DefineMapReels()
    {
        // Regular engines wrap the map detector in an InActivityEngineDetector; free-spin engines
        // use it directly.
        var mapDetector = new Slot141MultiSlotEngineDetector();
        var inActiveDetector = new InActivityEngineDetector(mapDetector);

        // Win line numbers start at 1, and each engine takes the next block of PayLinesInEngine
        // lines. With a value of 20, engine 0 takes 1..20 and engine 1 takes 21..40.
        var offsetLines = 1;
        // Engine 0 is the top-left quarter; engine 1 sits to its right, starting at column
        // ReelCount.
        ReelMappings.Add(
            new MultiEngineReelMapping(
                new Rectangle(0, 0, ReelCount, LineCount),
                ViewReelsSize,
                new WinLinesMapping(offsetLines, Slot141Constants.PayLinesInEngine), inActiveDetector));
        offsetLines += Slot141Constants.PayLinesInEngine;

        ReelMappings.Add(
            new MultiEngineReelMapping(
                new Rectangle(ReelCount, 0, ReelCount, LineCount),
                ViewReelsSize,
                new WinLinesMapping(offsetLines, Slot141Constants.PayLinesInEngine), inActiveDetector));

        // Free-spin numbering restarts at 1, and the four free-spin engines tile the whole view:
        // top-left, top-right, bottom-left, bottom-right. The first two share the rectangles of
        // regular engines 0 and 1.
        offsetLines = 1;
        ReelMappings.Add(
            new MultiEngineReelMapping(
                new Rectangle(0, 0, ReelCount, LineCount),
                ViewReelsSize,
                new WinLinesMapping(offsetLines, Slot141Constants.PayLinesInEngine), mapDetector));
        offsetLines += Slot141Constants.PayLinesInEngine;

        ReelMappings.Add(
            new MultiEngineReelMapping(
                new Rectangle(ReelCount, 0, ReelCount, LineCount),
                ViewReelsSize,
                new WinLinesMapping(offsetLines, Slot141Constants.PayLinesInEngine), mapDetector));
        offsetLines += Slot141Constants.PayLinesInEngine;

        ReelMappings.Add(
            new MultiEngineReelMapping(
                new Rectangle(0, LineCount, ReelCount, LineCount),
                ViewReelsSize,
                new WinLinesMapping(offsetLines, Slot141Constants.PayLinesInEngine), mapDetector));
        offsetLines += Slot141Constants.PayLinesInEngine;

        ReelMappings.Add(
            new MultiEngineReelMapping(
                new Rectangle(ReelCount, LineCount, ReelCount, LineCount),
                ViewReelsSize,
                new WinLinesMapping(offsetLines, Slot141Constants.PayLinesInEngine), mapDetector));
    }

    /// <summary>
    /// The same enumerator type is created for every engine, whatever its index.
    /// </summary>
    protected override IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
    {
        return new Slot141IconEnumerator(slotColumns, slotRows);
    }
}
