/*
 * Configures Slot147 as a single always-active engine with five reels of three rows, uses the
 * unified multi footer and a V2 scene, and supplies the slot's scatter and wild icon lists and its
 * own icon enumerator.
 */
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using System.Collections.Generic;
using ReelsEngine;
using Monosyne;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using ContentSystem.Scenes;

namespace TelmeRia.Slot.Slot.Slot147 {
  internal class Slot147SlotParams : MultiEngineSlotParams {
    public override SceneVersion SceneVersion => SceneVersion.V2;

    public Slot147SlotParams() : base(-1, -1) {
      FooterType = FooterType.UnifiedMulti;
      // This suppresses the redraw the base class would do when the line count changes.
      SuppressLinesChangedReDraw = true;
    }

    protected override void DefineSlotParams() {
      // Only one parameter set is added, so the slot has a single engine with 3 lines and 5 reels.
      Params.Add(GetSlotParams(lineCount: 3, reelCount: 5));
    }

    protected DefaultGraphicsSlotParams GetSlotParams(int lineCount, int reelCount) {
      return new DefaultGraphicsSlotParams {
        LineCount = lineCount,
        ReelCount = reelCount,
        ScatterIcons = new List<IconDescr> {
            new IconDescr(1),
            new IconDescr(19),
            new IconDescr(23)
          },
        WildIcons = new List<IconDescr> {
            new IconDescr(2),
            new IconDescr(21),
            new IconDescr(16),
            new IconDescr(17),
            new IconDescr(22),
            new IconDescr(23)
          },
        ResourceConvention = new MultiEngineResourceNameConvention()
      };
    }

    /// <summary>
    /// The enumerator takes the column and row counts, and the engine index is ignored because
    /// there is only one engine.
    /// </summary>
    protected override ReelsEngine.IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
    => new Slot147IconEnumerator(slotColumns, slotRows);

    protected override void DefineMapReels() {
      // The mapping covers the whole 5 by 3 area from the origin, uses the same view size, passes
      // 1 and 243 to WinLinesMapping, and uses a detector that keeps the engine active on every
      // spin.
      ReelMappings.Add(new MultiEngineReelMapping(
                         new Monosyne.Rectangle(0, 0, 5, 3),
                         ViewReelsSize,
                         new WinLinesMapping(1, 243),
                         new AlwaysActiveEngineDetector()));
    }

    protected override Size ViewReelsSize => new Size(5, 3);
  }
}
