/*
 * Sets the layout for a six-engine slot: one main 5x3 engine and five 3x3 mini engines placed side
 * by side in a single view of 20 columns and 3 rows. The constructor sets the shared bonus,
 * scatter and wild icon lists, and DefineSlotParams creates per-engine graphics params.
 * DefineMapReels places each engine in the view and ties it to its win lines and to the icon ids
 * that detect it. Params and ReelMappings are filled in the same engine order, so their indices
 * must stay matched.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot150
{
	internal class Slot150SlotParams : MultiEngineSlotParams
	{

		protected override Size ViewReelsSize { get; }

		public override SceneVersion SceneVersion
		{
			get { return SceneVersion.V3; }
		}

		public Slot150SlotParams() : base(5, 3)
		{
			// 20 columns is the sum of the engine widths: 5 for the main engine plus 3 for each of
			// the five mini engines.
			ViewReelsSize = new Size(20, 3);
			BonusIcons = new List<ReelsEngine.IconDescr>
			{
				new ReelsEngine.IconDescr(0, 1),
				new ReelsEngine.IconDescr(15, 1),
			};
			ScatterIcons = new List<ReelsEngine.IconDescr>()
				{new ReelsEngine.IconDescr(1, 1)};
			WildIcons = new List<ReelsEngine.IconDescr>()
				{new ReelsEngine.IconDescr(2, 1)};
		}

		/// <summary>
		/// One entry per engine: the first with 5 reels, then five with 3, each with 3 rows.
		/// </summary>
		protected override void DefineSlotParams()
		{
			Params.Add(GetDefaultGraphicsSlotParam(5));
			Params.Add(GetDefaultGraphicsSlotParam(3));
			Params.Add(GetDefaultGraphicsSlotParam(3));
			Params.Add(GetDefaultGraphicsSlotParam(3));
			Params.Add(GetDefaultGraphicsSlotParam(3));
			Params.Add(GetDefaultGraphicsSlotParam(3));
		}

		protected virtual DefaultGraphicsSlotParams GetDefaultGraphicsSlotParam(int columnsCount)
		{
			// Every engine shares the same icon list instances set in the constructor.
			return new DefaultGraphicsSlotParams()
			{
				ReelCount = columnsCount,
				LineCount = 3,
				ScatterIcons = ScatterIcons,
				WildIcons = WildIcons,
				BonusIcons = BonusIcons,
				ResourceConvention = new MultiEngineResourceNameConvention()
			};
		}

		protected override void DefineMapReels()
		{
			// Columns 0-4 hold the main engine, detected by icons 0 to 16. The mini engines follow
			// in columns 5-7, 8-10, 11-13, 14-16 and 17-19, each with its own icon set; no set
			// overlaps another or the main range.
			ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 3), ViewReelsSize,
				new WinLinesMapping(1, 40), new IconsRangeEngineDetector(Enumerable.Range(0, 17).ToArray())));
			ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(5, 0, 3, 3), ViewReelsSize,
				new WinLinesMapping(41, 1), new IconsRangeEngineDetector(new[] { 26, 27, 28, 29, 30, 31 })));
			ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(8, 0, 3, 3), ViewReelsSize,
				new WinLinesMapping(42, 1), new IconsRangeEngineDetector(new[] { 18, 19, 20, 21, 22, 23 })));
			ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(11, 0, 3, 3), ViewReelsSize,
				new WinLinesMapping(43, 1), new IconsRangeEngineDetector(new[] { 54, 55, 56, 57, 58, 59, 60 })));
			ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(14, 0, 3, 3), ViewReelsSize,
				new WinLinesMapping(44, 1), new IconsRangeEngineDetector(new[] { 44, 45, 46, 47, 48, 49, 50 })));
			ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(17, 0, 3, 3), ViewReelsSize,
				new WinLinesMapping(45, 1), new IconsRangeEngineDetector(new[] { 34, 35, 36, 37, 38, 39, 40 })));
		}
	}
}
