/*
 * Supplies the Slot277 layout to the multi-engine base: two identical graphics parameter sets and
 * two reel mappings, all sized from the regular config's ViewReelsSize. The two mappings cover the
 * same full rectangle and differ only in their activity detector; one adapts the registered
 * "IsFreeSpins" condition directly, the other wraps that detector in an InActivityEngineDetector.
 * DefineMapReels reads the condition provider, so "IsFreeSpins" must already be registered when it
 * runs.
 */
using System.Collections.Generic;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.Regular;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.Slot.Slot141.Engine;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using Monosyne;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot277
{
	public class Slot277SlotParams : MultiEngineSlotParams
    {
        private readonly Slot277RegularConfig _regularConfig;
		private readonly IConditionProvider _conditionProvider;
		/// <summary>
		/// Evaluated on each access, converting the config size every time.
		/// </summary>
		protected override Size ViewReelsSize => _regularConfig.ViewReelsSize.ToMonosyneSize();

		public Slot277SlotParams(
            Slot277RegularConfig regularConfig,
			IConditionProvider conditionProvider)
			: base(-1, -1)
        {
            _regularConfig = regularConfig;
			_conditionProvider = conditionProvider;
			SceneVersion = SceneVersion.V3;
			UseGlobalProviderFactory = true;

			ScatterIcons = new List<IconDescr>();
			BonusIcons = new List<IconDescr> { new IconDescr(1, 1)};
		}

		protected override void DefineSlotParams()
		{
			Params.Add(GetSymbolGraphicsSlotParams(ViewReelsSize));
			Params.Add(GetSymbolGraphicsSlotParams(ViewReelsSize));
		}

		protected override void DefineMapReels()
		{
			var regularDetector = CreateActivityConditionDetector(GetCondition("IsFreeSpins"));
			
			var winCalculationDetector = new InActivityEngineDetector(new[]
			{
				regularDetector
			});

			// The win-calculation mapping is added before the regular one, so it comes first in
			// ReelMappings.
			ReelMappings.Add(CreateReelMapping(ViewReelsSize, winCalculationDetector));
			ReelMappings.Add(CreateReelMapping(ViewReelsSize, regularDetector));
		}

		private IGraphicsSlotParams GetSymbolGraphicsSlotParams(Size size)
		{
			// Reel count comes from the width and line count from the height; e.g. a 5 by 3 view
			// gives ReelCount 5 and LineCount 3.
			return new DefaultGraphicsSlotParams
			{
				LineCount = size.Height,
				ReelCount = size.Width,
				ResourceConvention = new MultiEngineResourceNameConvention(),
				UseGlobalProviderFactory = true,
				ScatterIcons = new List<IconDescr>(),
				BonusIcons = new List<IconDescr> { new IconDescr(1, 1) }
			};
		}

		private MultiEngineReelMapping CreateReelMapping(Size size, IActivityEngineDetector detector)
		{
			// The rectangle starts at the origin and spans the whole view, so each mapping covers
			// every visible cell.
			return new MultiEngineReelMapping(
				new Rectangle(0, 0, size.Width, size.Height),
				size,
				new WinLinesMapping(1, 40),
				detector);
		}

		private IResponseCondition<SpinResponse> GetCondition(string key)
		{
			// The key must be registered under a condition usable as
			// IResponseCondition<SpinResponse>.
			return _conditionProvider.GetCondition<IResponseCondition<SpinResponse>>(key);
		}

		private IActivityEngineDetector CreateActivityConditionDetector(IResponseCondition<SpinResponse> condition)
		{
			return new ActivityConditionEngineAdapter(condition);
		}
	}
}
