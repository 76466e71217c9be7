/*
 * Declares the reel layout for Slot163: one engine of 5 reels by 3 lines, mapped over the whole
 * 5×3 view with WinLinesMapping(1, 40) and an always-active engine detector. It uses the big
 * footer and V3 scenes.
 */
using System.Collections.Generic;
using ContentSystem.Scenes;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot163;
using Monosyne;
using ReelsEngine;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot163
{
	internal class Slot163SlotParams : MultiEngineSlotParams
	{
		private readonly Slot163Config _slotConfig;

		public Slot163SlotParams(Slot163Config slotConfig)
			: base(-1, -1)
		{
			_slotConfig = slotConfig;
			FooterType   = FooterType.Big;
			SceneVersion = SceneVersion.V3;
		}

		protected override void DefineSlotParams()
		{
			// GetSlotParams takes lines first, then reels, so this call means 3 lines by 5 reels.
			Params.Add(GetSlotParams(3, 5));
		}

		private DefaultGraphicsSlotParams GetSlotParams(int lineCount, int reelCount)
		{
			// A missing config or Icons section falls back to id 0. Both scatter entries read the
			// same ScatterIconId.
			int scatter  = _slotConfig?.Icons?.ScatterIconId ?? 0;
			int scatter2 = _slotConfig?.Icons?.ScatterIconId ?? 0;

			return new DefaultGraphicsSlotParams()
			{
				LineCount    = lineCount,
				ReelCount    = reelCount,
				ScatterIcons = new List<IconDescr>()
				{
					new IconDescr(scatter, 1),
					new IconDescr(scatter2, 1),
				},
				ResourceConvention = new MultiEngineResourceNameConvention()
			};
		}

		protected override void DefineMapReels()
		{
			// The rectangle covers columns 0 to 4 and rows 0 to 2, matching ViewReelsSize.
			ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 3), ViewReelsSize, new WinLinesMapping(1, 40), new AlwaysActiveEngineDetector()));
		}

		protected override Size ViewReelsSize => new Size(5, 3);
	}
}
