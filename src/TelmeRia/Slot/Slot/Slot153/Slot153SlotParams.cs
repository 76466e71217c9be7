/*
 * Describes the Slot153 machine: nine engines of 5 reels by 3 lines on a portrait V3 scene. Engine
 * 0 and engine 1 both cover the top-left 5x3 block. Engine 0 uses the free-spins inactivity
 * detector, and engines 1 to 8 use the activity detector. Engines 1 to 8 tile a 10x12 view grid in
 * two columns and four rows. Each engine owns 40 consecutively numbered win lines. Slot params and
 * reel mappings are both added in engine order, nine of each.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot153;
using ContentSystem.Scenes;
using Monosyne;
using ReelsEngine;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot153
{
	internal class Slot153SlotParams : MultiEngineSlotParams
	{
		private readonly Slot153Config _slotConfig;
		/// <summary>
		/// The grid is 10 columns by 12 rows: two 5-reel engines across and four 3-line engines
		/// down.
		/// </summary>
		protected override Size ViewReelsSize { get { return new Size(10, 12); } }
		public override GameOrientation InitialSlotOrientation { get { return GameOrientation.Portrait; } }

		public Slot153SlotParams(Slot153Config slotConfig)
			: base(Slot153Helper.ReelCount, Slot153Helper.LineCount)
		{
			_slotConfig = slotConfig;
			SceneVersion = SceneVersion.V3;
		}

		protected override void DefineSlotParams()
		{
			// These are nine identical entries, one for each reel mapping added in DefineMapReels.
			Params.Add(GetSlotParams());
			Params.Add(GetSlotParams());
			Params.Add(GetSlotParams());
			Params.Add(GetSlotParams());
			Params.Add(GetSlotParams());
			Params.Add(GetSlotParams());
			Params.Add(GetSlotParams());
			Params.Add(GetSlotParams());
			Params.Add(GetSlotParams());
		}

		private DefaultGraphicsSlotParams GetSlotParams()
		{
			var bonusIcons = new List<IconDescr>();
			// A null config leaves the bonus icon list empty, but CreateIconEnumerator still
			// dereferences the config.
			if (_slotConfig != null)
			{
				bonusIcons = _slotConfig.BonusGameCashIcons.Select(x => new IconDescr(x, 1)).ToList();
			}

			return new DefaultGraphicsSlotParams
			{
				LineCount = Slot153Helper.LineCount,
				ReelCount = Slot153Helper.ReelCount,
				BonusIcons = bonusIcons,
				ResourceConvention = new MultiEngineResourceNameConvention()
			};
		}

		protected override IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
		{
			// Every engine gets the same enumerator type. engineIndex is not used.
			return new Slot119.Slot119IconEnumerator(slotColumns, slotRows, _slotConfig.FreeSpinsWildIconId);
		}

		protected override void DefineMapReels()
		{
			const int reelCount = Slot153Helper.ReelCount;
			var lineCount = Slot153Helper.LineCount;
			const int winLinesCount = 40;
			ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, reelCount, lineCount), ViewReelsSize, new WinLinesMapping(1, winLinesCount),
				new FreeSpinsInactivityEngineDetector()));
			// Engine 1 shares engine 0's block and line numbers but uses the activity detector.
			ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, reelCount, lineCount), ViewReelsSize, new WinLinesMapping(1, winLinesCount),
				new FreeSpinsActivityEngineDetector()));

			ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(reelCount, 0, reelCount, lineCount), ViewReelsSize, new WinLinesMapping(1 + winLinesCount, winLinesCount),
				new FreeSpinsActivityEngineDetector()));
			ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, lineCount, reelCount, lineCount), ViewReelsSize, new WinLinesMapping(1 + winLinesCount * 2, winLinesCount),
				new FreeSpinsActivityEngineDetector()));
			ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(reelCount, lineCount, reelCount, lineCount), ViewReelsSize, new WinLinesMapping(1 + winLinesCount * 3, winLinesCount),
				new FreeSpinsActivityEngineDetector()));
			ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, lineCount * 2, reelCount, lineCount), ViewReelsSize, new WinLinesMapping(1 + winLinesCount * 4, winLinesCount),
				new FreeSpinsActivityEngineDetector()));
			ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(reelCount, lineCount * 2, reelCount, lineCount), ViewReelsSize, new WinLinesMapping(1 + winLinesCount * 5, winLinesCount),
				new FreeSpinsActivityEngineDetector()));
			ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, lineCount * 3, reelCount, lineCount), ViewReelsSize, new WinLinesMapping(1 + winLinesCount * 6, winLinesCount),
				new FreeSpinsActivityEngineDetector()));
			ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(reelCount, lineCount * 3, reelCount, lineCount), ViewReelsSize, new WinLinesMapping(1 + winLinesCount * 7, winLinesCount),
				new FreeSpinsActivityEngineDetector()));
		}
	}
}
