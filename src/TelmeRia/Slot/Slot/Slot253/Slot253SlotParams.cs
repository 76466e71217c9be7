/*
 * Describes the Slot253 reel layout as one grid seen by four engines: a full grid with paylines
 * and three one-row strips, one per row. Each engine gets a graphics setup whose row count matches
 * its mapping. The super symbols go only to the multi-row setups. For engine 0, the icon
 * enumerator fills gaps with random regular icon ids taken from the shared config.
 */
using System.Collections.Generic;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.Slot.Slot141.Engine;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot253;

internal class Slot253SlotParams : MultiEngineWithAnimEngineSlotParams
{
	private readonly IActivityEngineDetector _detector;

	private readonly Slot253Config _config;

	protected override float DistanceBetweenIcons => 0f;

	protected override Size ViewReelsSize => new Size(base.ReelCount, base.LineCount);

	public Slot253SlotParams(IActivityEngineDetector respinDetector, Slot253Config config)
		: base(-1, 5, 3)
	{
		_detector = respinDetector;
		_config = config;
		base.SceneVersion = ContentSystem.Scenes.SceneVersion.V3;
		base.FooterType = FooterType.V3;
		// Gives the base the same super symbols the multi-row graphics setup builds in
		// GetDefaultGraphicsSlotParam.
		base.SuperSymbols = CreateSuperSymbols();
	}

	public override IResourceNameConvention CreateResourceConvention()
	{
		return new SeparatedResourceNameConvention();
	}

	protected override void DefineSlotParams()
	{
		// Adds one three-row setup followed by three one-row setups. These match, in order, the
		// full grid and the three row strips added in DefineMapReels.
		Params.Add(GetDefaultGraphicsSlotParam(3));
		Params.Add(GetDefaultGraphicsSlotParam(1));
		Params.Add(GetDefaultGraphicsSlotParam(1));
		Params.Add(GetDefaultGraphicsSlotParam(1));
	}

	protected override void DefineMapReels()
	{
		// Only the full-grid mapping wraps the shared detector in an InActivityEngineDetector. The
		// three row mappings use the detector as it is.
		InActivityEngineDetector detector = new InActivityEngineDetector(_detector);
		ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, base.ReelCount, base.LineCount), ViewReelsSize, new WinLinesMapping(1, 50), detector));
		Size reelSize = new Size(base.ReelCount, 1);
		// Each row strip is one row tall at y = 0, 1 and 2 of the grid. It has no win lines
		// (WinLinesMapping.Wrong).
		ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, base.ReelCount, 1), reelSize, WinLinesMapping.Wrong, _detector));
		ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 1, base.ReelCount, 1), reelSize, WinLinesMapping.Wrong, _detector));
		ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 2, base.ReelCount, 1), reelSize, WinLinesMapping.Wrong, _detector));
	}

	private DefaultGraphicsSlotParams GetDefaultGraphicsSlotParam(int rowsCount)
	{
		return new DefaultGraphicsSlotParams
		{
			LineCount = rowsCount,
			ReelCount = base.ReelCount,
			BonusIcons = new List<IconDescr>(),
			WildIcons = new List<IconDescr>
			{
				new IconDescr(2)
			},
			ScatterIcons = new List<IconDescr>
			{
				new IconDescr(1)
			},
			SuperSymbols = ((rowsCount > 1) ? CreateSuperSymbols() : new List<Symbol>()),
			ResourceConvention = new MultiEngineResourceNameConvention()
		};
	}

	private List<Symbol> CreateSuperSymbols()
	{
		return new List<Symbol>
		{
			new Symbol(2, 3, 1),
			new Symbol(3, 2, 1)
		};
	}

	protected override IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
	{
		// Only engine 0 uses the super-symbol enumerator. Every other engine falls back to the
		// base enumerator.
		if (engineIndex != 0)
		{
			return base.CreateIconEnumerator(engineIndex, slotColumns, slotRows);
		}
		return new SymbolEnumerator(slotColumns, slotRows, base.SuperSymbols, CorrectionFunc);
	}

	/// <summary>
	/// Ignores the index it is given. It returns a uniformly random entry of RegularIconIds, so the
	/// result can change between calls.
	/// </summary>
	private int CorrectionFunc(int index)
	{
		int index2 = Monosyne.Ext.Utils.RandomUtils.Next(0, _config.RegularIconIds.Count);
		return _config.RegularIconIds[index2];
	}
}
