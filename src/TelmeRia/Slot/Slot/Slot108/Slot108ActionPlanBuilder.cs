/*
 * Builds the Slot108 action plans for stopping an anticipated spin and for presenting wins, and
 * resolves every highlighted icon through the substitute wild component before it is drawn. Win
 * presentation puts the regular win lines into one step and the scatter icons into a later step.
 * The steps are then wrapped in a sequence: the start-spin sound stops, wild starts run, the line
 * animation runs beside its sound, and wild stops run. Each excluded line item cuts the win line's
 * polyline around its winning icons.
 */
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Graphics.Primitives;
using Monosyne.Polyline;
using ReelsEngine;
using System.Collections.Generic;
using System.Linq;
using Monosyne.Graphics.Renderers;

namespace TelmeRia.Slot.Slot.Slot108
	{
	internal class Slot108ActionPlanBuilder : BaseActionPlanBuilder
	{
		private readonly Slot108SubstituteWildComponent _substituteWild;

		public Slot108ActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, string animationName, IList<IReelAnimationActivator> anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<IconDescr> wildIcons, IWildEnumerator wildEnumerator, Slot108SubstituteWildComponent substituteWild)
			:base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, wildEnumerator) 
		{
			_substituteWild = substituteWild;
		}

		/// <summary>
		/// The anticipated reel stop runs to the end before the start-spin sound fades, because
		/// both sit in one sequence.
		/// </summary>
		public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds)
		{
			return new SequenceInterval(new List<AbstractIntervalAction>
			{
				Slot108ActionPlans.Spin.AnticipationSpinStop(Engine, viewReels, config, spinConfig, anticipatorActivator, sounds),
				TelmeRia.Core.BaseGame.ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound())
			});
		}

		public override AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
		{
			var data = new AnimationLinesData();
			var linesStep = new AnimationLinesDataItem();

			//Filter lines
			foreach (var line in winLines)
			{
				//exclude scatter line
				if (line.LineIndex == 0)
				{
					continue;
				}

				// The minus one is needed because LineIndex 0 is reserved for the scatter win.
				linesStep.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
			}

			// The first step is added even when it stays empty, as it does when the only win is
			// the scatter.
			data.Add(linesStep);

			List<int> scatterIndeces = null;
			//Filter scatter line
			if (winLines.Any(line => line.LineIndex == 0))
			{
				// Icon indexes from every scatter line are gathered into one list, and duplicates
				// are kept.
				scatterIndeces = new List<int>();
				for (int index = 0; index < winLines.Count; ++index)
				{
					if (winLines[index].LineIndex == 0)
					{
						scatterIndeces.AddRange(winLines[index].IconsIndexes);
					}
				}
			}

			var startWilds = new List<AbstractIntervalAction>();
			var stopWilds = new List<AbstractIntervalAction>();
			// The wild animations are built before the scatter step is appended, so the scatter
			// step follows whatever data holds at this point.
			BuildWildAnimations(viewReels, winLines, data, startWilds, stopWilds, linesStep);

			// A fresh item keeps the scatter highlight in its own step, so it plays after the
			// regular lines.
			linesStep = new AnimationLinesDataItem();

			//Process scatter line
			if (scatterIndeces != null)
			{
				foreach (var iconIndex in scatterIndeces)
				{
					linesStep.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(iconIndex).Line));
					// Icon indexes count across each row first, so with reelCount 5, index 12
					// gives reel 12 % 5 = 2 and row 12 / 5 = 2.
					var posReel = iconIndex % reelCount;
					var posLine = iconIndex / reelCount;
					// The view icon is read as viewReels[reel][row], and the substitute wild
					// component may return a different id for that cell.
					var iconId = _substituteWild.GetIconId(viewReels[posReel][posLine], posReel, posLine);
					linesStep.IconsBatch.Add(new IconIndex(posReel, posLine, iconId, true));
				}
			}

			// The scatter step is always added, and it is empty when there was no scatter win.
			data.Add(linesStep);

			return new SequenceInterval(MakeCustomSequenceActions(viewReels, startWilds, stopWilds, data, config, sounds, config.BlinkIterations));
		}

		/// <summary>
		/// Each list entry is one stage of a sequence, so the wild stops wait until the line
		/// animation and its sound have both finished.
		/// </summary>
		protected override List<AbstractIntervalAction> MakeCustomSequenceActions(List<List<int>> viewReels, List<AbstractIntervalAction> startWilds, List<AbstractIntervalAction> stopWilds, AnimationLinesData data, ISpinConfig config, IReelSoundModel sounds, int blinkIterations)
		{
			return new List<AbstractIntervalAction>
			{
				TelmeRia.Core.BaseGame.ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()),
				new ParallelInterval(startWilds),
				new ParallelInterval(TelmeRia.Core.BaseGame.ActionPlans.Line.StartLineAnimations(Engine, lineRenderer, data, animationName, config.BlinkDuration, blinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator), Slot108ActionPlans.Sounds.StartLineSound(Engine, data, animationName, config.BlinkDuration, blinkIterations, sounds, WildIcons, WildEnumerator, viewReels, wildActivator)),
				new ParallelInterval(stopWilds)
			};
		}

		/// <summary>
		/// This differs from the custom sequence in three ways: it leaves the start-spin sound
		/// alone, it repeats the line animation, and it drives that animation with
		/// config.BlinkIterations.
		/// </summary>
		protected override List<AbstractIntervalAction> MakeRegularLineSequenceActions(List<List<int>> viewReels, List<AbstractIntervalAction> startWilds, List<AbstractIntervalAction> stopWilds, AnimationLinesData data, ISpinConfig config, IReelSoundModel sounds, int blinkIterations)
		{
			return new List<AbstractIntervalAction>
			{
				new ParallelInterval(startWilds),
				new ParallelInterval(new RepeatInterval(TelmeRia.Core.BaseGame.ActionPlans.Line.StartLineAnimations(Engine, lineRenderer, data, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator)), Slot108ActionPlans.Sounds.StartLineSound(Engine, data, animationName, config.BlinkDuration, blinkIterations, sounds, WildIcons, WildEnumerator, viewReels, wildActivator)),
				new ParallelInterval(stopWilds)
			};
		}

		/// <summary>
		/// Builds one step for a single win line. Each winning icon gets a bound outline in the
		/// colour of the line's first vertex. The line is then redrawn in white, minus the parts
		/// cut away by those outlines.
		/// </summary>
		protected override AnimationLinesDataItem MakeExcludedLineDataItem(Line winLine, List<List<int>> viewReels, int wildIconIndex = -1)
		{
			var dataItem = new AnimationLinesDataItem();
			var lineIndex = winLine.LineIndex - 1;
			var polyline = lineModel.GetLineData(lineIndex);
			var color = lineModel.GetLine(lineIndex).Line.Vertices[0].Color;
			var lineWidth = lineModel.GetLine(lineIndex).Line.Width;

			foreach (var iconIndex in winLine.IconsIndexes)
			{
				var posReel = iconIndex % reelCount;
				var posLine = iconIndex / reelCount;
				var iconId = _substituteWild.GetIconId(viewReels[posReel][posLine], posReel, posLine);

				dataItem.IconsBatch.Add(new IconIndex(posReel, posLine, iconId, true));

				// The bound is built with the same reel and resolved icon id that the highlight
				// uses.
				var boundParams = GetBoundParams(false, posReel, iconIndex, iconId);
				boundParams.Item1.Color = color;

				// Cuts build on each other: every icon's bound is removed from the polyline
				// already trimmed by the earlier icons.
				polyline = lineExcluder.Exclude(polyline, boundParams.Item2);

				// The colour is set on the bound line before it is cloned into the batch, so the
				// entry carries the win line's colour.
				dataItem.LinesBatch.Add(boundParams.Item1.Clone());
			}

			// The trimmed polyline keeps the original line width.
			dataItem.LinesBatch.Add(new ColoringLine(Color.White, new Polyline(polyline.Points, lineWidth, false)));

			return dataItem;
		}
	}
}
