/*
 * Sets up this slot as a 5 by 3 reel set plus three one-row engines. Engine 0 covers the full 5 by
 * 3 view with win lines and a detector for inactivity during respins. Engines 1 to 3 each cover
 * one row of the same view, with no win lines and a detector for respin activity. The graphics
 * params list one symbol-icon entry and three one-row default entries, in the same order as the
 * reel mappings. The constructor registers the super symbol and the V3 scene version. Engine 0
 * gets a Slot200SymbolEnumerator; all other engines use the base enumerator.
 */
#nullable disable
using System.Collections.Generic;
using ContentSystem.Scenes;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot200
{
  internal class Slot200SlotParams : MultiEngineSlotParams
  {
    public const int ReelCount = 5;
    public const int LineCount = 3;
    
    /// <summary>
    /// The replacement function passed to engine 0's enumerator returns this id for every input.
    /// </summary>
    private const int ReplacementIconId = 5;
    
    public Slot200SlotParams()
      : base(ReelCount, LineCount)
    {
      // The same super symbol, Symbol(12, 3, 1), is also listed in the symbol graphics param
      // below.
      SuperSymbols.Add(new Symbol(12, 3, 1));
      SceneVersion = SceneVersion.V3;
    }

    protected override void DefineSlotParams()
    {
      Params.Add(this.GetSymbolGraphicsSlotParam());
      Params.Add(this.GetDefaultGraphicsSlotParam(1));
      Params.Add(this.GetDefaultGraphicsSlotParam(1));
      Params.Add(this.GetDefaultGraphicsSlotParam(1));
    }

    protected override void DefineMapReels()
    {
      // The full view from (0,0) with size 5 by 3, using win line mapping (1, 50).
      ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 3), ViewReelsSize, new WinLinesMapping(1, 50), new ReSpinsInactivityEngineDetector()));
      Size reelSize = new Size(5, 1);
      // These three mappings cut the view into rows 0, 1 and 2. Each row is 5 wide and 1 high and
      // uses WinLinesMapping.Wrong.
      ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 1), reelSize, WinLinesMapping.Wrong, new ReSpinsActivityEngineDetector()));
      ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 1, 5, 1), reelSize, WinLinesMapping.Wrong, new ReSpinsActivityEngineDetector()));
      ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 2, 5, 1), reelSize, WinLinesMapping.Wrong, new ReSpinsActivityEngineDetector()));
    }

    private SymbolIconsSlotParams GetSymbolGraphicsSlotParam()
    {
      return new SymbolIconsSlotParams()
      {
        ReelCount = 5,
        LineCount = 3,
        BonusIcons = new List<IconDescr>(),
        LowIcons = new List<int>() {9, 10, 11},
        ResourceConvention = new MultiEngineResourceNameConvention(),
        ScatterIcons = new List<IconDescr>(),
        SuperSymbols = new List<Symbol>() {new Symbol(12, 3, 1)}
      };
    }

    private DefaultGraphicsSlotParams GetDefaultGraphicsSlotParam(int rowsCount)
    {
      return new DefaultGraphicsSlotParams()
      {
        ReelCount = 5,
        LineCount = rowsCount,
        BonusIcons = new List<IconDescr>(),
        WildIcons = new List<IconDescr>() { new IconDescr(2, 1) },
        ResourceConvention = new MultiEngineResourceNameConvention()
      };
    }

    public override IResourceNameConvention CreateResourceConvention()
    {
      return new SeparatedResourceNameConvention();
    }

    protected override Size ViewReelsSize => new Size(5, 3);

    protected override IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
    {
      if (engineIndex == 0)
      {
        // Engine 0's enumerator uses the base reel and line counts and the super symbols, with
        // every replacement mapped to ReplacementIconId.
        return new Slot200SymbolEnumerator(base.ReelCount, base.LineCount, SuperSymbols, (i => ReplacementIconId));
      }

      return base.CreateIconEnumerator(engineIndex, slotColumns, slotRows);
    }
  }
}
