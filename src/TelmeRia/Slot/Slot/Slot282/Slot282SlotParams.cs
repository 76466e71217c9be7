/*
 * Describes the slot 282 multi-engine layout by giving two graphics parameter sets and two reel
 * mappings the same grid size from the regular config. Which mapping is active is driven by the
 * "IsFreeSpins" condition, fetched from the condition provider. That key must already be
 * registered when DefineMapReels runs.
 */
using System.Collections.Generic;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Shared.Slot.SlotCommon.Slot282.Regular;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using TelmeRia.Slot.Slot.Slot141.Engine;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot282
{
  public class Slot282SlotParams : MultiEngineSlotParams
  {
    private readonly Slot282RegularConfig _regularConfig;
    private readonly IConditionProvider _conditionProvider;

    public Slot282SlotParams(Slot282RegularConfig regularConfig, IConditionProvider conditionProvider) : base(-1, -1)
    {
      this._regularConfig = regularConfig;
      this._conditionProvider = conditionProvider;
      this.SceneVersion = SceneVersion.V3;
      // ScatterIcons starts empty, because the list it copies has a capacity of 2 but holds no
      // items.
      ScatterIcons = new List<ReelsEngine.IconDescr>(new List<ReelsEngine.IconDescr>(2));
    }

    protected override Monosyne.Size ViewReelsSize => this._regularConfig.SlotSize.ToMonosyneSize();

    protected override void DefineSlotParams()
    {
      // The two identical entries pair with the two reel mappings added in DefineMapReels.
      Params.Add(GetSymbolGraphicsSlotParams(ViewReelsSize));
      Params.Add(GetSymbolGraphicsSlotParams(ViewReelsSize));
    }

    protected override void DefineMapReels()
    {
      IResponseCondition<SpinResponse> condition = GetCondition("IsFreeSpins");
      IActivityEngineDetector conditionDetector = CreateActivityConditionDetector(condition);
      // The first mapping gets the free-spins detector wrapped in InActivityEngineDetector, while
      // the second mapping uses the detector unwrapped, so the two mappings are switched by
      // opposite readings of the same condition.
      InActivityEngineDetector erDetector = new InActivityEngineDetector(conditionDetector);
      ReelMappings.Add(CreateReelMapping(ViewReelsSize, erDetector));
      ReelMappings.Add(CreateReelMapping(ViewReelsSize, conditionDetector));
    }

    private IGraphicsSlotParams GetSymbolGraphicsSlotParams(Monosyne.Size size)
    {
      return new DefaultGraphicsSlotParams
      {
        LineCount = size.Height,
        ReelCount = size.Width,
        ResourceConvention = new MultiEngineResourceNameConvention()
      };
    }

    private MultiEngineReelMapping CreateReelMapping(
      Monosyne.Size size,
      IActivityEngineDetector detector)
    {
      // The mapping covers the whole grid from its origin; for a size of width 5 and height 3 the
      // rectangle is (0, 0, 5, 3).
      return new MultiEngineReelMapping(new Rectangle(0, 0, size.Width, size.Height), size, new WinLinesMapping(1, 50), detector);
    }

    private IResponseCondition<SpinResponse> GetCondition(string key)
    {
      // The key is looked up and returned as a response condition; "IsFreeSpins" is registered as
      // an IsFreeSpins<SpinResponse> instance.
      return this._conditionProvider.GetCondition<IResponseCondition<SpinResponse>>(key);
    }

    private IActivityEngineDetector CreateActivityConditionDetector(
      IResponseCondition<SpinResponse> condition)
    {
      return new ActivityConditionEngineAdapter(condition);
    }
  }
}
