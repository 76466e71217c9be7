/*
 * Regular-spin expandable-wild line action. CreateAnimationItem builds each line's icon batch:
 * icons on reels holding an expanded wild are shown as the first wild index, and the others as the
 * symbol in the view reels. Build first expands the wilds. It then plays the all-lines blink and
 * every non-bonus, non-scatter line once with sound, and repeats the same steps silently. The wild
 * animation is stopped last.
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
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext.Actions;
using ReelsEngine.V2ToV3Migration;
namespace TelmeRia.Slot.Slot.Slot143.Animations
{
	internal class Slot143RegularSpinExpandableWildLineAction : RegularSpinExpandableWildLineAction
	{
		public Slot143RegularSpinExpandableWildLineAction(ReelEngine engine,
			List<List<int>> viewReels, 
			IEnumerable<Line> winLines,
			ILineModel lineModel,
			IReelsLinesObject lineRenderer,
			ISpinConfig config, 
			string animation, 
			List<int> wildIndexes,
			List<int> bonusIndexes, 
			List<int> scatterIndexes, 
			ISoundPlayerWrapper sound,
			IWildEnumerator wildEnumerator,
			IReelAnimationActivator wildActivator,
			IExpandableWildOperations wildOperations)
			: base(engine, viewReels, winLines, lineModel, 
				lineRenderer,
				config, animation, wildIndexes, bonusIndexes, 
				scatterIndexes, sound,
				wildEnumerator, wildActivator, 
				wildOperations) {
		}

		protected override AnimationLinesDataItem CreateAnimationItem(Line winLine, int wildIconIndex = -1)
		{
			var animationLinesDataItem = new AnimationLinesDataItem();
			var lineIndex = winLine.LineIndex - 1;
			var lineData = LineModel.GetLineData(lineIndex);
			var mainColor = LineModel.GetLine(lineIndex).Line.Vertices[0].Color;
			var width = LineModel.GetLine(lineIndex).Line.Width;
			var reelCount = Engine.ReelConfig.ReelCount;
			foreach (var index in winLine.IconsIndexes)
			{
				// Icon indexes run row by row across the reels. With 5 reels, index 7 gives reel 7
				// % 5 = 2 and row 7 / 5 = 1.
				var reelIndex = index % reelCount;
				var positionIndex = index / reelCount;
				// On an expanded-wild reel, the reel-bound line segment takes the line's
				// first-vertex color. Otherwise the symbol-bound segment for that index takes it.
				if (WildOperations.IsExpandableWild(WildReels, reelIndex))
				{
					animationLinesDataItem.IconsBatch.Add(new IconIndex(reelIndex, positionIndex, _wildIndexes[0], false));
					LineModel.GetReelBoundLine(reelIndex, index).Color = mainColor;
				}
				else
				{
					animationLinesDataItem.IconsBatch.Add(new IconIndex(reelIndex, positionIndex, ViewReels[reelIndex][positionIndex]));
					LineModel.GetSymbolBoundLine(index).Color = mainColor;
				}
			}
			// The whole line is also added as a white polyline through the line data points, at
			// the model's line width.
			animationLinesDataItem.LinesBatch.Add(new ColoringLine(Color.White, new Monosyne.Graphics.Primitives.Polyline(lineData.Points, width, false)));
			return animationLinesDataItem;
		}

		protected override AbstractIntervalAction Build()
		{
			// No animation when there are no wins, or when the single win is a bonus or scatter
			// line. With several lines, the bonus and scatter lines are simply skipped in the loop
			// below.
			if (WinLines.Length == 0
				|| WinLines.Length == 1 && IsBonusOrScatterWinLine(WinLines[0]))
				return new EmptyIntervalAction(0f);
			var singleLinesAction = AllLineBlinkAction(true);
			var wildLinesActionWithSound = new List<AbstractIntervalAction>
			{
				new PlaySoundAction(WinSound),
				singleLinesAction,
				new StopSoundAction(WinSound)
			};
			var wildLinesActionWithoutSound = new List<AbstractIntervalAction>
			{
				singleLinesAction
			};
			// The same all-lines blink instance heads both lists. Each remaining line then adds a
			// single-line step with sound to the first list and one without sound to the second.
			foreach (var line in WinLines.Where(line => !IsBonusOrScatterWinLine(line)))
			{
				wildLinesActionWithSound.Add(GetSingleLineWithSoundAction(line));
				wildLinesActionWithoutSound.Add(GetSingleLineWithoutSoundAction(line));
			}
			// The sounded pass plays once, then the silent pass repeats under RepeatInterval. Both
			// passes are skippable series.
			var linesAction = new SeriesAction(new SkippableSeriesAction(wildLinesActionWithSound),
				new RepeatInterval(new SkippableSeriesAction(wildLinesActionWithoutSound)));
			// Expansion uses _wildIndexes. Its activator parameters are stored before the
			// stop-wild action is built from them.
			var wildLinesAction = WildOperations.ExpandWildAction(ViewReels, _wildIndexes, WildEnumerator, WildActivator, WildReels);
			ReelActivatorParameters = wildLinesAction.Item1;
			return new SeriesAction(wildLinesAction.Item2,
				linesAction,
				WildOperations.GetStopWildAction(WildActivator, ReelActivatorParameters)
			);
		}
	}
}
