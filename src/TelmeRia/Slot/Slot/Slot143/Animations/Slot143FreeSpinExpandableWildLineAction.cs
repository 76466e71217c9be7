/*
 * Free-spin expandable-wild line action whose Build sequences the animation in four steps. It
 * expands the wilds, pauses, blinks the win lines with the win sound if there are any wins, and
 * then stops the wild animation. The stop step uses the activator parameters produced by the
 * expansion.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions.ExpandableWilds;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.SlotCommon.Slot94;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot143.Animations
{
	internal class Slot143FreeSpinExpandableWildLineAction : FreeSpinExpandableWildLineAction
	{
		public Slot143FreeSpinExpandableWildLineAction(ReelEngine engine, 
			List<List<int>> viewReels, 
			IEnumerable<Line> winLines, 
			ILineModel lineModel, 
			IReelsLinesObject lineRenderer,
			ISpinConfig config, 
			List<int> wildIcons, 
			ISoundPlayerWrapper winSound, 
			IWildEnumerator wildEnumerator,
			IReelAnimationActivator wildActivator, 
			IExpandableWildOperations wildOperations) : 
				base(engine, viewReels, winLines, 
					lineModel, lineRenderer,
					config, wildIcons, 
					winSound, wildEnumerator, 
					wildActivator, wildOperations)
		{
		}

		protected override AbstractIntervalAction Build()
		{
			var coloringLines = GetColoringLines();
			// With no win lines this step is a zero-length action, so the series still expands,
			// pauses and stops the wilds.
			var winLineAnimation = WinLines.Any() ? (AbstractIntervalAction)new SequenceInterval(
				new PlaySoundAction(WinSound),
				AllLineBlinkAction(coloringLines),
				new StopSoundAction(WinSound)) : new EmptyIntervalAction(0);
			var wildLinesAction = WildOperations.ExpandWildAction(ViewReels, WildIcons, WildEnumerator, WildActivator, WildReels);
			// Stored on the instance so the stop-wild action below works with the same activator
			// parameters as this expansion.
			ReelActivatorParameters = wildLinesAction.Item1;
			// The 500f empty interval separates the wild expansion from the win-line blink.
			return new SeriesAction(wildLinesAction.Item2,
				new EmptyIntervalAction(500f),
				winLineAnimation,
				WildOperations.GetStopWildAction(WildActivator, ReelActivatorParameters)
			);
		}
	}
}
