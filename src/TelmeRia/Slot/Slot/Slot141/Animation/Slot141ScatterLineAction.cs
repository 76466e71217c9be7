/*
 * Builds the win presentation for scatter and line wins across several reel engines as one series
 * of actions. Win lines with LineIndex 0 are treated as scatter wins, and every other line is a
 * payline win whose model line is LineIndex minus one. The series plays the win sound while every
 * active engine blinks its paylines in parallel, then stops that sound. It then runs a per-line
 * blink for each active engine, fed with items that highlight the scatter positions. The
 * per-engine arrays and lists passed to the constructor are indexed by engine position, so they
 * must line up with the engine list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot141.Animation
{
	internal class Slot141ScatterLineAction : BaseAction
	{
		private readonly string _animation;

		private readonly List<Line>[] _winLines;

		private readonly IList<ReelEngine> _engines;

		private readonly List<List<int>>[] _viewReels;

		private readonly IList<ILineModel> _lineModels;

		private readonly IList<IReelsLinesObject> _lineRenderers;

		private readonly IList<ISpinConfig> _configs;

		private readonly List<IGraphicsSlotParams> _parameters;

		private readonly ISoundPlayerWrapper _winSound;

		private readonly ISoundPlayerWrapper _spinSound;

		public Slot141ScatterLineAction(IList<ReelEngine> engines, List<List<int>>[] viewReels, List<Line>[] winLines, IList<ILineModel> lineModels, IList<IReelsLinesObject> lineRenderers, IList<ISpinConfig> configs, string animation, ISoundPlayerWrapper winSound, ISoundPlayerWrapper spinSound, List<IGraphicsSlotParams> parameters)
		{
			_engines = engines;
			_viewReels = viewReels;
			_winLines = winLines;
			_lineModels = lineModels;
			_lineRenderers = lineRenderers;
			_configs = configs;
			_animation = animation;
			_winSound = winSound;
			_spinSound = spinSound;
			_parameters = parameters;
		}

		protected override AbstractIntervalAction Build()
		{
			List<AbstractIntervalAction> list = new List<AbstractIntervalAction>();
			// All is true on an empty sequence, so the spin sound is also stopped when no engine
			// has any win line; any payline win keeps it playing.
			if (_winLines.SelectMany((List<Line> lines) => lines).All((Line p) => p.LineIndex == 0))
			{
				list.Add(CreateStopSoundAction());
			}
			list.Add(new PlaySoundAction(_winSound));
			list.Add(AllLinesBlinkAction());
			list.Add(new StopSoundAction(_winSound));
			IList<AnimationLinesDataItem> animationItems = CreateAnimationItems();
			list.Add(CreateSingleLineSoundBlinkAction(animationItems));
			return new SeriesAction(list);
		}

		protected virtual AbstractIntervalAction CreateStopSoundAction()
		{
			return new StopSoundAction(_spinSound);
		}

		protected virtual AbstractIntervalAction CreateSingleLineSoundBlinkAction(IList<AnimationLinesDataItem> animationItems)
		{
			// animationItems holds only active engines, so it is indexed by the position among
			// the active engines.
			return new ParallelInterval(Enumerable.Range(0, _engines.Count).Where((int engineIndex) => _engines[engineIndex].Active).Select((int engineIndex, int itemIndex) => new SingleLineSoundBlinkAction(_engines[engineIndex], _winLines[engineIndex], animationItems[itemIndex], new int[0], null, _lineModels[engineIndex], _lineRenderers[engineIndex], _configs[engineIndex], _animation, null)).ToList());
		}

		protected virtual AbstractIntervalAction AllLinesBlinkAction()
		{
			return new ParallelInterval(Enumerable.Range(0, _engines.Count).Where((int engineIndex) => _engines[engineIndex].Active).Select((int engineIndex) => new AllLinesBlinkAction(_engines[engineIndex], GetColoringLines(engineIndex), _lineRenderers[engineIndex], _configs[engineIndex])).ToList());
		}

		/// <summary>
		/// Inactive engines are skipped rather than given an empty item, so this list is shorter
		/// than the engine list whenever an engine is inactive.
		/// </summary>
		protected IList<AnimationLinesDataItem> CreateAnimationItems()
		{
			List<AnimationLinesDataItem> list = new List<AnimationLinesDataItem>();
			for (int i = 0; i < _engines.Count; i++)
			{
				if (_engines[i].Active)
				{
					AnimationLinesDataItem item = CreateAnimationItem(i);
					list.Add(item);
				}
			}
			return list;
		}

		/// <summary>
		/// Returns an empty item when the engine has no scatter win; otherwise each icon of the
		/// scatter line gets a yellow bound line and its view position, kept in matching order in
		/// LinesBatch and IconsBatch.
		/// </summary>
		protected virtual AnimationLinesDataItem CreateAnimationItem(int engineIndex)
		{
			AnimationLinesDataItem animationLinesDataItem = new AnimationLinesDataItem();
			int reelCount = _engines[engineIndex].ReelConfig.ReelCount;
			Line scatterLine = GetScatterLine(engineIndex, reelCount);
			if (scatterLine?.IconsIndexes == null)
			{
				return animationLinesDataItem;
			}
			foreach (int iconsIndex in scatterLine.IconsIndexes)
			{
				animationLinesDataItem.LinesBatch.Add(new ColoringLine(Color.Yellow, _lineModels[engineIndex].GetSymbolBoundLine(iconsIndex).Line));
				animationLinesDataItem.IconsBatch.Add(GetIconInfo(engineIndex, iconsIndex));
			}
			return animationLinesDataItem;
		}

		protected IconIndex GetIconInfo(int engineIndex, int icon)
		{
			int reelCount = _engines[engineIndex].ReelConfig.ReelCount;
			int reel = icon % reelCount;
			int line = icon / reelCount;
			int drawIndex = _viewReels[engineIndex][reel][line];
			return new IconIndex(reel, line, drawIndex, true);
		}

		/// <summary>
		/// Picks the first LineIndex 0 win line whose first icon position shows one of the engine's
		/// configured scatter icons, decoding the position as in GetIconInfo; returns null when
		/// none match.
		/// </summary>
		protected virtual Line GetScatterLine(int engineIndex, int reelCount)
		{
			int[] scatters = _parameters[engineIndex].ScatterIcons.Select((ReelsEngine.IconDescr icon) => icon.IconIndex).ToArray();
			return (from p in _winLines[engineIndex]
				let idx = p.IconsIndexes.First()
				where p.LineIndex == 0 && scatters.Contains(_viewReels[engineIndex][idx % reelCount][idx / reelCount])
				select p).FirstOrDefault();
		}

		protected virtual IEnumerable<ColoringLine> GetColoringLines(int engineIndex)
		{
			return _winLines[engineIndex].Where((Line line) => line.LineIndex != 0).Select((Line line) => _lineModels[engineIndex].GetLine(line.LineIndex - 1)).ToList();
		}
	}
}
