/*
 * Auto-spin expandable-wild line action that changes only how the all-lines blink is built. It
 * passes the base blink to the wild operations, which combine it with the expanded-wild reels,
 * activator parameters and reel count.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions.ExpandableWilds;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.SlotCommon.Slot94;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot143.Animations
{
	internal class Slot143AutoSpinExpandableWildLineAction : AutoSpinExpandableWildLineAction
	{
		public Slot143AutoSpinExpandableWildLineAction(ReelEngine engine,
			List<List<int>> viewReels,
			IEnumerable<Line> winLines,
			ILineModel lineModel,
			IReelsLinesObject lineRenderer,
			ISpinConfig config,
			List<int> wildIcons,
			ISoundPlayerWrapper winSound,
			IWildEnumerator wildEnumerator,
			IReelAnimationActivator wildActivator,
			IExpandableWildOperations wildOperations)
			: base(engine, viewReels, winLines, lineModel,
				lineRenderer,
				config, wildIcons,
				winSound,
				wildEnumerator, wildActivator,
				wildOperations)
		{
		}

		protected override AbstractIntervalAction AllLineBlinkAction(bool fade)
		{
			// Whether the base blink fades depends on WildReels being empty, not on the caller's
			// fade flag. Only the action half (Item2) of the returned pair is used.
			return WildOperations.AllLinesBlinkAction(base.AllLineBlinkAction(WildReels.Count == 0), ReelActivatorParameters, ViewReels, WinLines, 
				WildIcons, WildEnumerator, WildActivator, WildReels, ReelCount).Item2;
		}
	}
}
