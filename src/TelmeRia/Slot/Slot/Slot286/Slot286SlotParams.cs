/*
 * Describes the slot's four reel layouts and when each one applies. DefineSlotParams registers
 * graphics settings and DefineMapReels registers reel mappings in the same order, so entry i of
 * each list describes one mode. The first entry is a 5-reel, 4-line layout whose detector is built
 * from the other three. The next three are tied to the "FreeSpins3x5", "FreeSpins6x5" and
 * "FreeSpins3x5Progression" response conditions.
 */
using ContentSystem.Scenes;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.Slot.Slot141.Engine;
using TelmeRia.Slot.SlotCommon;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot286
{
	internal class Slot286SlotParams : MultiEngineSlotParams
	{
		private readonly IConditionProvider _conditionProvider;

		/// <summary>
		/// Width is the reel count and height is the line count, matching ReelCount 5 and LineCount
		/// 4 in the graphics params.
		/// </summary>
		protected override Size ViewReelsSize => new Size(5, 4);

		public Slot286SlotParams(IConditionProvider conditionProvider)
			: base(-1, -1)
		{
			_conditionProvider = conditionProvider;
			SceneVersion = SceneVersion.V3;
			base.UseGlobalProviderFactory = true;
		}

		protected override void DefineSlotParams()
		{
			Params.Add(new DefaultGraphicsSlotParams
			{
				SceneVersion = SceneVersion.V3,
				LineCount = 4,
				ReelCount = 5,
				ResourceConvention = new MultiEngineResourceNameConvention()
			});
			Params.Add(new DefaultGraphicsSlotParams
			{
				SceneVersion = SceneVersion.V3,
				LineCount = 4,
				ReelCount = 5,
				ResourceConvention = new MultiEngineResourceNameConvention()
			});
			// This is the only six-line layout. It pairs with the 5x6 reel mapping at the same
			// position in DefineMapReels.
			Params.Add(new DefaultGraphicsSlotParams
			{
				SceneVersion = SceneVersion.V3,
				LineCount = 6,
				ReelCount = 5,
				ResourceConvention = new MultiEngineResourceNameConvention()
			});
			Params.Add(new DefaultGraphicsSlotParams
			{
				SceneVersion = SceneVersion.V3,
				LineCount = 4,
				ReelCount = 5,
				ResourceConvention = new MultiEngineResourceNameConvention()
			});
		}

		protected override void DefineMapReels()
		{
			IActivityEngineDetector canResultActivityEngineDetector = CreateActivityConditionDetector(GetCondition("FreeSpins3x5"));
			IActivityEngineDetector canResultActivityEngineDetector2 = CreateActivityConditionDetector(GetCondition("FreeSpins6x5"));
			IActivityEngineDetector canResultActivityEngineDetector3 = CreateActivityConditionDetector(GetCondition("FreeSpins3x5Progression"));
			// The first mapping's detector is built from all three free-spin detectors, so its
			// activity depends on every free-spin condition.
			InActivityEngineDetector activityEngineDetector = new InActivityEngineDetector(canResultActivityEngineDetector, canResultActivityEngineDetector2, canResultActivityEngineDetector3);
			ReelMappings.Add(CreateReelMapping(ViewReelsSize, activityEngineDetector));
			ReelMappings.Add(CreateReelMapping(ViewReelsSize, canResultActivityEngineDetector));
			ReelMappings.Add(CreateReelMapping(new Size(5, 6), canResultActivityEngineDetector2));
			ReelMappings.Add(CreateReelMapping(ViewReelsSize, canResultActivityEngineDetector3));
		}

		private MultiEngineReelMapping CreateReelMapping(Size size, IActivityEngineDetector detector)
		{
			// Each mapping covers its whole size from the origin, so Size(5, 6) gives Rectangle(0,
			// 0, 5, 6). All mappings use the same WinLinesMapping(1, 40).
			return new MultiEngineReelMapping(new Rectangle(0, 0, size.Width, size.Height), size, new WinLinesMapping(1, 40), detector);
		}

		private IResponseCondition<SpinResponse> GetCondition(string key)
		{
			return _conditionProvider.GetCondition<IResponseCondition<SpinResponse>>(key);
		}

		private IActivityEngineDetector CreateActivityConditionDetector(IResponseCondition<SpinResponse> condition)
		{
			return new ActivityConditionEngineAdapter(condition);
		}
	}
}
