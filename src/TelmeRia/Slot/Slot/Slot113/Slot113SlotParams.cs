/*
 * Graphics settings for this slot: three wild icon entries, V3 scenes, no footer in the mini game,
 * and this slot's own icon enumerator built from the reel and line counts.
 */
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using ContentSystem.Scenes;
using ReelsEngine;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot113 {
	internal class Slot113SlotParams : DefaultGraphicsSlotParams {
		public Slot113SlotParams() {
			WildIcons = new List<IconDescr> {new IconDescr(2, 1), new IconDescr(14, 1), new IconDescr(15, 1)};
			SceneVersion = SceneVersion.V3;
			ShowFooterInMiniGame = false;
		}

		public override IIconEnumerator CreateIconEnumerator() {
			return new Slot113IconEnumerator(ReelCount, LineCount);
		}
	}
}
