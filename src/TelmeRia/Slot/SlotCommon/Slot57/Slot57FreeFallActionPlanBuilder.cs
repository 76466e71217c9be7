/*
 * Builds the timed action plans for a cascading reel game: starting and stopping reels, exploding
 * winning symbols, dropping the remaining symbols down, and animating win lines, scatters and
 * wilds. Reels are started and stopped one entity at a time, bottom row first. Each reel's plan
 * holds a wait that is ended by an engine event handler once every entity on that reel has
 * reported in. Bang plans collect the exploded rows per reel from the old win lines, play the bang
 * animation, hide those entities, then move survivors down and reuse the hidden entities in the
 * top rows with icons from the new view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using Index = Monosyne.Entities.Index;
using ReelsEngine.EntityTools;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.SlotCommon.Slot57;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Utils;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using ReelsEngine.Components;
using ReelsEngine.ReelsSceneObjects;

namespace TelmeRia.Slot.SlotCommon.Slot57
{
	internal class Slot57FreeFallActionPlanBuilder : BaseActionPlanBuilder
	{
		/// <summary>
		/// Key looked up in an icon's action dictionary to get the bang duration, and the animation
		/// started and stopped on exploded icons.
		/// </summary>
		private readonly string _bangAnimName;
		/// <summary>
		/// Milliseconds between successive symbol moves within one reel's fall.
		/// </summary>
		private readonly float _fallDelay;
		/// <summary>
		/// Extra start delay added for each further reel that has exploded symbols, so falls ripple
		/// across the reels.
		/// </summary>
		private readonly float _reelsDelay;
		/// <summary>
		/// Selects the ways-style animation and scatter handling instead of payline animation.
		/// </summary>
		private readonly bool _isNWays;


		public Slot57FreeFallActionPlanBuilder(
			FreeFallReelsEngine engine,
			ILineModel lineModel,
			IReelsLinesObject lineRenderer,
			IReelsIconsObject animRenderer,
			string animationName,
			string bangAnimName,
			float fallDelay,
			float reelsDelay,
			IList<IReelAnimationActivator> anticipatorActivator,
			IReelAnimationActivator wildActivator,
			IReelAnimationActivator featureActivator,
			List<IconDescr> wildIcons,
			IWildEnumerator wildEnumerator,
			bool isNWays = false)
			: base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator,
				wildIcons, wildEnumerator)
		{
			_bangAnimName = bangAnimName;
			_fallDelay = fallDelay;
			_reelsDelay = reelsDelay;
			_isNWays = isNWays;
		}

		/// <summary>
		/// Launches every entity of one reel and finishes only when all of them have accelerated.
		/// With SpinStartDelay 50, reel 2 first waits 100 ms, then launches its rows 50 ms apart.
		/// </summary>
		private AbstractIntervalAction StartReel(int reel, ISpinConfig config)
		{
			List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
			actions.Add(new EmptyIntervalAction(0)
			{
				DurationInMilliseconds = reel * config.SpinStartDelay
			});

			// Rows are launched from the bottom row up to row 0.
			for (int line = Engine.ReelConfig.LineCount - 1; line >= 0; line--)
			{
				// Copies the loop variable so each queued lambda keeps its own row.
				int closereLine = line;
				actions.Add(new FuncIntervalAction(() => { Engine.StartEntity(reel, closereLine, new Vector2D(0, config.SpinSpeed), config.AccelerationDuration); }));

				actions.Add(new EmptyIntervalAction(0)
				{
					DurationInMilliseconds = config.SpinStartDelay
				});
			}

			// This wait is not timed; the acceleration handler below ends it.
			AbstractIntervalAction wait = new EmptyIntervalAction(0)
			{
				DurationInMilliseconds = int.MinValue
			};
			// Counts down once per accelerated entity on this reel; it starts at the row count.
			int countEntityInReel = Engine.ReelConfig.LineCount;
			// Declared as null first so the lambda can unsubscribe itself by name.
			Action<Entity> OnEntityAccelerated = null;
			OnEntityAccelerated = (entity) => {
				Index reelIndex = Engine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);

				// The event is raised for entities on every reel, so only those whose reel index
				// component matches this reel are counted.
				if (entity.Get<int>(reelIndex) == reel)
				{
					countEntityInReel--;
					if (countEntityInReel == 0)
					{
						// Ends the wait and detaches the handler, so later spins do not count
						// against a finished reel.
						wait.End();
						Engine.EntityAccelerated -= OnEntityAccelerated;
					}
				}

			};

			// Subscribes when the plan is built, not when it runs, so the counter also catches
			// entities that accelerate early.
			Engine.EntityAccelerated += OnEntityAccelerated;
			

			return new ParallelInterval(
				wait,
				new SequenceInterval(actions));
		}

		/// <summary>
		/// Clears drawn lines, starts the looping spin sound, then runs the start plans of all
		/// reels in parallel. The staggering comes from each reel's own initial delay.
		/// </summary>
		public override AbstractIntervalAction BuildStartSpinPlan(
			ISpinConfig config,
			IReelSoundModel sounds,
			IAnticipationConfig anticipatorConfig)
		{
			List<AbstractIntervalAction> reelsStartActions = new();

			for (int reel = 0; reel < Engine.ReelConfig.ReelCount; reel++)
			{
				var reelClosure = reel;
				reelsStartActions.Add(StartReel(reelClosure, config));
			}

			return new SequenceInterval(
				ActionPlans.Line.ClearLines(lineRenderer),
				ActionPlans.Sounds.PlayLooping(sounds.GetStartSpinSound()),
				new ParallelInterval(reelsStartActions)
			);
		}

		/// <summary>
		/// Ignores the anticipation config and stops the reels exactly as a regular spin does.
		/// </summary>
		public override AbstractIntervalAction CheckAnticipationsBehavior(
			List<List<int>> viewReels,
			IAnticipationConfig anticipationConfig,
			ISpinConfig spinConfig,
			IReelSoundModel sounds)
		{
			return BuildStopRegularSpinPlan(viewReels, spinConfig, sounds);
		}

		/// <summary>
		/// Mirror of StartReel for stopping: each row is stopped on the tape position taken from
		/// winTapes by row index, bottom row first. The reel's plan ends only when every entity on
		/// that reel has raised EntityStoped.
		/// </summary>
		private AbstractIntervalAction StopReel(int reel, List<int> winTapes,
			ISpinConfig config, IReelSoundModel sounds)
		{

			List<AbstractIntervalAction> actions = new();
			actions.Add(new EmptyIntervalAction(0)
			{
				DurationInMilliseconds = reel * config.SpinStopDelay
			});
			for (int line = Engine.ReelConfig.LineCount - 1; line >= 0; line--)
			{
				int closereLine = line;
				actions.Add(new FuncIntervalAction(() => { Engine.StopEntity(reel, closereLine, winTapes[closereLine]); }));

				actions.Add(new EmptyIntervalAction(0)
				{
					DurationInMilliseconds = config.SpinStopDelay
				});

				// Stopping the reel-stop sound before playing it again restarts it for each row
				// instead of layering copies.
				actions.Add(ActionPlans.Sounds.Stop(sounds.GetStopReelSound()));

				actions.Add(ActionPlans.Sounds.Play(sounds.GetStopReelSound()));
			}

			AbstractIntervalAction wait = new EmptyIntervalAction(0)
			{
				DurationInMilliseconds = int.MinValue
			};
			int countEntityInReel = Engine.ReelConfig.LineCount;
			Action<Entity> OnEntityStoped = null;
			OnEntityStoped = (entity) => {
				Index reelIndex = Engine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);

				if (entity.Get<int>(reelIndex) == reel)
				{
					countEntityInReel--;
					if (countEntityInReel == 0)
					{
						wait.End();
						Engine.EntityStoped -= OnEntityStoped;
					}
				}

			};

			Engine.EntityStoped += OnEntityStoped;

			return new ParallelInterval(
				wait,
				new SequenceInterval(actions));
		}

		/// <summary>
		/// Moves one reel's symbols down after explosions. Example with exploded rows {3,1}: after
		/// sorting to [3,1], row 2 moves to 3, row 1 is skipped, and row 0 moves to 2. The hidden
		/// entities from rows 3 and 1 are then placed in rows 1 and 0. Rows below the lowest
		/// explosion are not touched.
		/// </summary>
		private AbstractIntervalAction ExplodeIconsOnReel(
			int reel,
			int[] lines,
			float fallDelay,
			List<List<int>> newViewReels,
		    ISpinConfig config)
		{
			Vector2D maxVelocity = new Vector2D(0, config.SpinSpeed);
			// Sorts descending so lines[0] is the lowest exploded row and the scan upward can
			// match later entries in order.
			Array.Sort(lines, (x, y) => y - x);
			List<AbstractIntervalAction> actions = new();
			// The entities about to be exploded are captured before any moves, since rows are
			// reassigned afterwards.
			List<Entity> hiden = new();

			for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
			{
				Entity hidenEntity = Engine.GetStopedEntity(reel, lines[lineIndex]);
				hiden.Add(hidenEntity);
			}

			int offset = 1; // Need if exploded one or more symbols in the bottom line on reel
			int j = 1;
			// Scans upward from just above the lowest exploded row; every exploded row passed adds
			// one to the distance the symbols above it fall.
			for (int i = lines[0] - 1; i >= 0; i--)
			{
				if (j < lines.Length && i == lines[j])
				{
					offset++;
					j++;
					continue;
				}

				Entity entity = Engine.GetStopedEntity(reel, i);
				// path is the destination row, and it stays within the reel because offset never
				// exceeds the number of exploded rows below row i.
				int path = i + offset;

				actions.Add(new FuncIntervalAction(() => {
					// Sets the icon for the destination row from the new view before the entity
					// starts moving there.
					Engine.IconEnumerator.SetWinIndex(reel, path, newViewReels[reel][path]);
					((FreeFallReelsEngine)Engine).MoveEntityTo(entity, path, maxVelocity);
				}));

				actions.Add(new EmptyIntervalAction(0)
				{
					DurationInMilliseconds = (int) Math.Round(fallDelay)
				});
			}

			for(int i = 0; i < hiden.Count; i++)
			{
				var closure = i;
				// offset ends at the count of exploded rows, so decrementing it gives the top
				// rows, count-1 down to 0, for the reused entities.
				offset--;
				int path = offset;
				actions.Add(new FuncIntervalAction(() => {
					Engine.IconEnumerator.SetWinIndex(reel, path, newViewReels[reel][path]);
					((FreeFallReelsEngine)Engine).MoveEntityTo(hiden[closure], path, maxVelocity);
				}));

				actions.Add(new EmptyIntervalAction(0)
				{
					DurationInMilliseconds = (int)Math.Round(fallDelay)
				});
			}

			return new SequenceInterval(actions);
		}

		/// <summary>
		/// Builds the whole cascade step: bang animations in parallel, the optional after-bang
		/// hook, then staggered falls and a stop sound.
		/// </summary>
		public virtual AbstractIntervalAction BuildBangAnimation(
			List<Line> oldWinLines,
			List<Line> newWinLines,
			List<List<int>> oldViewReels,
			List<List<int>> newViewReels,
			ISpinConfig config,
			IReelSoundModel sounds,
			long totalWin, long totalBet)
		{
			// One row collection per reel; an entry stays null when nothing on that reel exploded.
			var explodedIconPerReel = new SetArray<int>[Engine.ReelConfig.ReelCount];
			foreach (var line in oldWinLines)
			{
				foreach (var icon in line.IconsIndexes)
				{
					// Icon positions are row-major across reels: with 5 reels, position 12 is reel
					// 2, row 2.
					var reelIndex = icon % Engine.ReelConfig.ReelCount;
					var iconIndex = icon / Engine.ReelConfig.ReelCount;

					if (explodedIconPerReel[reelIndex] == null)
					{
						explodedIconPerReel[reelIndex] = new SetArray<int>();
					}

					explodedIconPerReel[reelIndex].Add(iconIndex);
				}
			}

			List<AbstractIntervalAction> actionIntervals = new();
			List<AbstractIntervalAction> explodeActions = new();
			for (int reel = 0; reel < Engine.ReelConfig.ReelCount; reel++)
			{
				for (int i = 0; explodedIconPerReel[reel] != null && i < explodedIconPerReel[reel].Array.Length; i++)
				{
					int line = explodedIconPerReel[reel].Array[i];

					int durationAnim = 0;

					List<AbstractIntervalAction> explodeIconActions = new();
					// The bang animation's length is read from the icon component when it has an
					// action with this name; otherwise the wait after starting it is 0 ms.
					if (
						Engine.IconModel.Icon(oldViewReels[reel][line], true, 0) is GameComponent icon
						&& icon.GetActions().TryGetValue(_bangAnimName, out var bangAnim))
					{
						durationAnim = (int)bangAnim.DurationInMilliseconds;
					}

					explodeIconActions.Add(ActionPlans.Line.StartAnimationOnIcon(Engine, reel, line, _bangAnimName)); // anim explosion symbol
					explodeIconActions.Add(new EmptyIntervalAction(0)
					{
						DurationInMilliseconds = durationAnim
					});
					// The entity is fetched while the plan is built, so the hide step acts on the
					// symbol that exploded, even though rows move later.
					var hidenEntity = Engine.GetStopedEntity(reel, line);
					explodeIconActions.Add(ActionPlans.Line.StopAnimationOnIcon(Engine, reel, line, _bangAnimName)); // anim explosion symbol
					explodeIconActions.Add(new FuncIntervalAction(() => { 	((FreeFallReelsEngine)Engine).HideEntity(hidenEntity); }));

					explodeActions.Add(new SequenceInterval(explodeIconActions));
				}
			}

			// The explode sound is chosen from the smallest non-wild icon id among the exploded
			// positions, or -1 when there are none.
			var explodeSound =
				(Engine.IconModel as FreeFallIconModel)
					.GetExplodeSound(GetMaxIconId(oldWinLines, oldViewReels));

			// The explode sound and bang animations are added only when at least one symbol
			// exploded.
			if (explodeActions.Count > 0)
			{
				actionIntervals.Add(ActionPlans.Sounds.Play(explodeSound.ToSoundWrapper()));
				actionIntervals.Add(new ParallelInterval(explodeActions));
			}

			actionIntervals.Add(BuildAfterBangAnimation(totalWin, totalBet));

			List<AbstractIntervalAction> fallActions = new();
			var fallTime = 0.0f;
			// Only reels with explosions get a fall, and each one starts _reelsDelay later than
			// the one before: with _reelsDelay 150 and explosions on reels 0 and 3, the falls
			// start at 0 and 150 ms.
			for (int reel = 0; reel < Engine.ReelConfig.ReelCount; reel++)
			{
				if (explodedIconPerReel[reel] != null)
				{
					fallActions.Add(new SequenceInterval(new AbstractIntervalAction[]{
								new EmptyIntervalAction(0)
									{
										DurationInMilliseconds = (int) Math.Round(fallTime)
									},
								ExplodeIconsOnReel(reel, explodedIconPerReel[reel].Array, _fallDelay, newViewReels,
									config)
							}));

					fallTime += _reelsDelay;
				}
			}

			// The stop sound runs in parallel with the falls, so it plays as they begin.
			fallActions.Add(ActionPlans.Sounds.Play(sounds.GetStopReelSound()));
			actionIntervals.Add(new ParallelInterval(fallActions));

			if (actionIntervals.Count == 0)
			{
				return new EmptyIntervalAction(0);
			}

			return new SequenceInterval(actionIntervals);
		}

		/// <summary>
		/// Override point that runs after the bang animations and before the falls; it gets the
		/// total win and bet and does nothing here.
		/// </summary>
		protected virtual AbstractIntervalAction BuildAfterBangAnimation(long totalWin, long totalBet)
		{
			return new EmptyIntervalAction(0);
		}

		/// <summary>
		/// Stops all reels in parallel with each reel's own tape positions, then fades out the
		/// looping spin sound started in BuildStartSpinPlan.
		/// </summary>
		public override AbstractIntervalAction BuildStopRegularSpinPlan(
			List<List<int>> viewReels,
			ISpinConfig config,
			IReelSoundModel sounds)
		{
			List<AbstractIntervalAction> reelsStopActions = new();

			for (int reel = 0; reel < Engine.ReelConfig.ReelCount; reel++)
			{
				var reelClosure = reel;
				reelsStopActions.Add(StopReel(reelClosure, viewReels[reelClosure], config, sounds));
			}

			return new SequenceInterval(
				new ParallelInterval(reelsStopActions),
				ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound())
			);
		}

		/// <summary>
		/// Collects the distinct win positions, maps them to icon ids in the given view, drops wild
		/// icon ids, and returns the smallest remaining id, or -1 when only wilds or nothing
		/// remain.
		/// </summary>
		private int GetMaxIconId(List<Line> winLines, List<List<int>> viewReels)
		{
			var explodeIconList = winLines
				.SelectMany(p => p.IconsIndexes)
				.Distinct()
				.Select(p => viewReels[p % reelCount][p / reelCount])
				.Except(WildIcons.Select(p => p.IconIndex))
				.ToList();

			if (explodeIconList.Count <= 0)
			{
				return -1;
			}

			return explodeIconList.Min();
		}

		/// <summary>
		/// Plays the win sound and holds the sequence until the sound's player raises
		/// PlayingFinished, which sets Skip on the wait; then the sound is stopped.
		/// </summary>
		private AbstractIntervalAction GetSoundAction(IReelSoundModel sounds)
		{
			var winSound = sounds.GetWinSound();

			var playWinSound = ActionPlans.Sounds.Play(winSound);

			var totalWinWaitAction = new WaitAction();

			Action onWinSoundStoped = null;
			onWinSoundStoped = () => {
				totalWinWaitAction.Skip = true;
				// The handler removes itself so a finished sound does not skip waits in later
				// plans.
				winSound.Player.PlayingFinished -= onWinSoundStoped;
			};

			winSound.Player.PlayingFinished += onWinSoundStoped;

			return new SequenceInterval(
				playWinSound,
				totalWinWaitAction,
				ActionPlans.Sounds.Stop(winSound));
		}

		/// <summary>
		/// Draws the lines of the first data item, blinks them and clears them, alongside the win
		/// sound; returns an empty action when that item has no lines.
		/// </summary>
		private AbstractIntervalAction FreeSpinLineAnimation(
			IReelsLinesObject renderer,
			AnimationLinesData animationData,
			string animation,
			float blinkDuration,
			int blinkIterations,
			IReelSoundModel sounds
		)
		{
			var delay = 0.0f;
			AbstractIntervalAction blinkLines =
				ActionPlans.Line.Blink(lineRenderer, blinkDuration, blinkIterations);

			var animationActions = new List<AbstractIntervalAction>();

			if (animationData[0].LinesBatch.Count > 0)
			{
				animationActions.Add(ActionPlans.Line.AddLinesToDraw(renderer, animationData[0].LinesBatch));
				animationActions.Add(delay > 0 ? new TimedIntervalAction(blinkLines, delay) : blinkLines);
				animationActions.Add(ActionPlans.Line.ClearLines(renderer));
			}

			if (animationActions.Count > 0)
			{
				return new ParallelInterval(
					new SequenceInterval(animationActions),
					GetSoundAction(sounds)
				);
			}
			return new EmptyIntervalAction(0);
		}

		/// <summary>
		/// Builds the item covering all lines first, then one item per win line, reusing one
		/// icon-info map for both.
		/// </summary>
		protected virtual AnimationLinesData CreateAnimationSingleLinesData(List<Line> winLines,
			List<List<int>> viewReels)
		{
			var iconInfo = CreateIconInfo(winLines, viewReels);
			var animationData = CreateAnimationAllLinesData(winLines, viewReels, iconInfo);
			foreach (var line in winLines)
			{
				animationData.Add(CreateSingleLineAnimationItem(line, iconInfo));
			}

			return animationData;
		}

		/// <summary>
		/// The outline colour comes from the first non-wild icon on the line, or from the first
		/// icon when all of them are wild.
		/// </summary>
		protected virtual AnimationLinesDataItem CreateSingleLineAnimationItem(Line line,
			Dictionary<int, Slot57IconInfo> iconInfo)
		{
			var lineAnimData = new AnimationLinesDataItem();
			var allIcons = line.IconsIndexes.Select(p => iconInfo[p].DrawId).ToList();
			var boundColor = GetBoundColor(allIcons[0]);
			if (allIcons.Any(p => WildIcons.FindIndex(x => x.IconIndex == p) == -1))
			{
				var diffIconTapeIndex = allIcons.First(p => WildIcons.FindIndex(x => x.IconIndex == p) == -1);
				boundColor = GetBoundColor(diffIconTapeIndex);
			}

			foreach (var iconIndex in line.IconsIndexes)
			{
				lineAnimData.IconsBatch.Add(new IconIndex(
					iconInfo[iconIndex].ReelId,
					iconInfo[iconIndex].LineId,
					iconInfo[iconIndex].DrawId,
					true));
				lineAnimData.LinesBatch.Add(new ColoringLine(boundColor, lineModel.GetSymbolBoundLine(iconIndex).Line));
			}

			return lineAnimData;
		}

		protected virtual AnimationLinesData CreateAnimationAllLinesData(
			IEnumerable<Line> winLines,
			List<List<int>> viewReels,
			Dictionary<int, Slot57IconInfo> info = null)
		{
			var animationData = new AnimationLinesData();

			animationData.Add(CreateAllLinesAnimationItem(info ?? CreateIconInfo(winLines, viewReels)));

			return animationData;
		}

		/// <summary>
		/// Draws one coloured outline per distinct win position, with the colour chosen by the icon
		/// drawn there.
		/// </summary>
		protected AnimationLinesDataItem CreateAllLinesAnimationItem(IReadOnlyDictionary<int, Slot57IconInfo> iconInfo)
		{
			var item = new AnimationLinesDataItem();

			foreach (var iconInfoId in iconInfo.Keys)
			{
				var symbolBoundLine = lineModel.GetSymbolBoundLine(iconInfoId);
				item.LinesBatch.Add(new ColoringLine(GetBoundColor(iconInfo[iconInfoId].DrawId), symbolBoundLine.Line));
			}

			return item;
		}

		/// <summary>
		/// Falls back to white when there is no line model; otherwise it takes the first point
		/// colour of the line data indexed by the icon id.
		/// </summary>
		protected Color GetBoundColor(int index)
		{
			if (lineModel == null)
			{
				return Color.White;
			}
			return lineModel.GetLineData(index).Points[0].Color;
		}

		/// <summary>
		/// Maps each distinct win position to its reel, row and drawn icon: with 5 reels, position
		/// 7 is reel 2, row 1. The dictionary key is the position, so positions shared by several
		/// lines appear once.
		/// </summary>
		protected virtual Dictionary<int, Slot57IconInfo> CreateIconInfo(
			IEnumerable<Line> winLines,
			IReadOnlyList<List<int>> viewReels)
		{
			return
				winLines
					.SelectMany(p => p.IconsIndexes)
					.Distinct()
					.Select(p =>
						new Slot57IconInfo
						{
							Index = p,
							ReelId = p % reelCount,
							LineId = p / reelCount,
							DrawId = viewReels[p % reelCount][p / reelCount]
						}
					)
					.ToDictionary(p => p.Index, p => p);
		}

		public override AbstractIntervalAction BuildRegularLineAnimation(
			List<Line> winLines,
			List<List<int>> viewReels,
			ISpinConfig config,
			IReelSoundModel sounds)
		{
			List<AbstractIntervalAction> actions = new();
			var data = new AnimationLinesData();

			// Ways mode animates per-position outlines; otherwise payline geometry is used.
			if (_isNWays)
			{
				data = CreateAnimationSingleLinesData(winLines, viewReels);
			}
			else
			{
				var lineAnimData = new AnimationLinesDataItem();
				// LineIndex 0 has no payline geometry here, and other indexes are one-based into
				// the line model.
				foreach (var line in winLines.Where(line => line.LineIndex != 0))
				{
					lineAnimData.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
				}

				data.Add(lineAnimData);

				// After the all-lines item, one item per win line is added, so the animator can
				// show lines one by one.
				foreach (var line in winLines)
				{
					lineAnimData = MakeExcludedLineDataItem(line, viewReels, -1);
					data.Add(lineAnimData);
				}
			}

			actions.Add(new ParallelInterval(
				ActionPlans.Line.StartLineAnimations(Engine, lineRenderer, data, animationName,
					config.BlinkDuration,
					config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator),
				ActionPlans.Sounds.StartLineSound(Engine, data, animationName, config.BlinkDuration,
					config.BlinkIterations, sounds, WildIcons, WildEnumerator, viewReels, wildActivator)));

			return new SequenceInterval(actions);
		}

		public override AbstractIntervalAction BuildFreeSpinsLineAnimation(
			List<Line> winLines,
			List<List<int>> viewReels,
			ISpinConfig config,
			IReelSoundModel sounds)
		{
			// Without wins only the configured no-win delay runs.
			if (winLines.Count == 0)
			{
				return ActionPlans.Delay(config.NoWinDelay);
			}

			var data = new AnimationLinesData();

			if (_isNWays)
			{
				data = CreateAnimationAllLinesData(winLines, viewReels);
			}
			else
			{
				var lineAnimData = new AnimationLinesDataItem();
				foreach (var line in winLines.Where(line => line.LineIndex != 0))
				{
					lineAnimData.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
				}

				data.Add(lineAnimData);
			}

			return FreeSpinLineAnimation(lineRenderer, data, animationName, config.BlinkDuration, config.BlinkIterations, sounds);
		}

		public override AbstractIntervalAction BuildScatterLineAnimation(
			List<Line> winLines,
			List<List<int>> viewReels,
			ISpinConfig config,
			IAnticipationConfig anticipatorConfig,
			IReelSoundModel sounds)
		{
			// In ways mode, scatter wins are shown together with wild expansions; other modes use
			// the base behaviour.
			if (_isNWays)
			{
				AnimationLinesData lineData = new AnimationLinesData();
				var lineAnimData = new AnimationLinesDataItem();
				lineData.Add(lineAnimData);

				List<int> iconLine = null;
				for (int i = 0; i < winLines.Count; i++)
				{
					// The first win line with LineIndex 0 supplies the scatter positions outlined
					// later.
					if (winLines[i].LineIndex == 0)
					{
						iconLine = winLines[i].IconsIndexes;
						break;
					}
				}

				var wildAnimationActions = new List<AbstractIntervalAction>();
				var wildEndAnimationActions = new List<AbstractIntervalAction>();

				for (int reel = 0; reel < viewReels.Count; reel++)
				{
					foreach (var wild in WildIcons)
					{
						for (int i = 0; i < viewReels[reel].Count; i++)
						{
							var lineIndex = i;
							var wildIconId = wild.IconIndex;
							
							// A row starts a run only when its icon differs from the row above;
							// row 0 has no row above and is compared against -1.
							var pathIndex = i > 0 ? i - 1 : i;
							int currentPathIcon = viewReels[reel][lineIndex];
							int prevPathIcon = lineIndex != pathIndex ? viewReels[reel][pathIndex] : -1;
							var lineCount = viewReels[reel].Count;
							// Counts the consecutive wilds of this id from this row downward; this
							// count sets the activator's icon position.
							var wildsIndexInReel = viewReels[reel].GetRange(lineIndex, lineCount - lineIndex)
								.TakeWhile(p => p == wildIconId).ToList();
							var reelLineIndexInBoard = Enumerable.Range(lineIndex, lineCount - lineIndex).ToList();

							var wildsCount = wildsIndexInReel.Count();

							if (lineIndex != -1 &&
								ContainsReel(winLines, viewReels, reel, reelLineIndexInBoard)
								&& currentPathIcon != prevPathIcon
								&& currentPathIcon == wild.IconIndex
								&& wildActivator != null)
							{
								var closureReel = reel;
								var wildPosition = WildEnumerator.GetIconPosition(i, wildsCount);
								var wildIndex = WildEnumerator.GetIconIndex(wild.IconIndex, reel, viewReels);
								// When the wild spans the whole reel and is not long, the whole
								// column of viewReels is overwritten with the wild id. This
								// changes the caller's list, and the line animations below see the
								// expanded reel.
								if (WildEnumerator.WildSize == lineCount && !wild.IsLong)
								{
									for (int j = 0; j < viewReels[closureReel].Count; j++)
									{
										viewReels[reel][j] = wild.IconIndex;
									}
								}

								lineData[0].Wilds.Add(reel);

								// Each wild queues start, a delay of the activator's own duration,
								// and StartAdditionalWildAnimation; the matching stop is held back
								// until after the line animations.
								wildAnimationActions.Add(new FuncIntervalAction(() => {
									wildActivator.Start(closureReel, wildPosition, wildIndex, lineIndex);
								}));
								wildAnimationActions.Add(ActionPlans.Delay(wildActivator.AnimationDuration(
									closureReel, wildPosition, wildIndex, lineIndex)));


								wildAnimationActions.Add(new FuncIntervalAction(() => {
									StartAdditionalWildAnimation(viewReels);
								}));

								wildEndAnimationActions.Add(new FuncIntervalAction(() => {
									wildActivator.Stop(closureReel, wildPosition, wildIndex, lineIndex);
								}));
								lineData[0].IconsBatch.Add(new IconIndex(reel, i, wildIconId, true));
							}
						}
					}
				}

				lineAnimData = new AnimationLinesDataItem();
				if (iconLine != null)
				{
					foreach (var iconIndex in iconLine)
					{
						// Scatter positions are outlined in yellow and their current icons are
						// added for animation.
						lineAnimData.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(iconIndex).Line));
						var reelIndex = iconIndex % reelCount;
						var lineIndex = iconIndex / reelCount;
						var drawIcon = viewReels[reelIndex][lineIndex];
						lineAnimData.IconsBatch.Add(new IconIndex(reelIndex, lineIndex, drawIcon, true));
					}
				}
				lineData.Add(lineAnimData);

				var additionalActions = new List<AbstractIntervalAction>();
				// Order: stop the spin sound, play wild starts, run line animations with their
				// sound, then stop the wilds.
				additionalActions.Add(ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()));
				additionalActions.Add(new ParallelInterval(wildAnimationActions));
				additionalActions.Add(new ParallelInterval(
					ActionPlans.Line.StartLineAnimations(Engine, lineRenderer, lineData, animationName,
						config.BlinkDuration,
						config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator),
					ActionPlans.Sounds.StartLineSound(Engine, lineData, animationName, config.BlinkDuration,
						config.BlinkIterations, sounds, WildIcons, WildEnumerator, viewReels, wildActivator)));
				additionalActions.Add(new ParallelInterval(wildEndAnimationActions));

				return new SequenceInterval(additionalActions);
			}
			return base.BuildScatterLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds);
		}
	}
}
