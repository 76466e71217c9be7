/*
 * Builds the timed action sequences that start, stop and celebrate spins, with a reel-stop rule
 * specific to this slot. On a stop, FindTheSameReels picks the first run of neighbouring reels
 * with identical columns. AnticipationSpinStop shows borders around those reels, speeds them up
 * and stops them together as one group. Other reels stop one by one and are counted against the
 * first anticipation icon, which decides whether delays are lengthened, later reels accelerated or
 * anticipation dropped. Most engine calls sit in FuncIntervalAction closures that run only when
 * the returned sequence plays, so captured lists and counters must stay valid until then.
 * StartLineSound pairs each win batch with an icon sound timed to that batch's animation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using static TelmeRia.Core.BaseGame.ActionPlans;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.SlotCommon.Slot49;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot96
{
	/// <summary>
	/// Expects the engine's icon enumerator to be a Slot96IconEnumerator; with any other type
	/// _enumerator is null and AnticipationSpinStop cannot call it.
	/// </summary>
	internal class Slot96ActionPlanBuilder : NWaysActionPlanBuilder
	{
		private readonly Slot96SpecificAnticipatorBorders _borders;
		private readonly Slot96IconEnumerator _enumerator;

		public Slot96ActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, string animationName, IList<IReelAnimationActivator> anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<IconDescr> wildIcons, IWildEnumerator wildEnumerator, Slot96SpecificAnticipatorBorders borders) : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, wildEnumerator, new List<int> { 0 })
		{
			_borders = borders;
			_enumerator = engine.IconEnumerator as Slot96IconEnumerator;
		}

		public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds)
		{
			return new SequenceInterval(new List<AbstractIntervalAction>
			{
				AnticipationSpinStop(viewReels, config, spinConfig, anticipatorActivator, sounds),
				Sounds.FadeStop(sounds.GetStartSpinSound())
			});
		}

		public override AbstractIntervalAction BuildStartSpinPlan(ISpinConfig config, IReelSoundModel sounds, IAnticipationConfig anticipatorConfig)
		{
			// Clears wild and anticipator animations and old win lines, then starts the looping
			// spin sound while the reels accelerate to SpinSpeed over AccelerationDuration.
			return new SequenceInterval(BuildStopWildPlan(), BuildStopAnticipatorAnimations(anticipatorConfig), Line.ClearLines(lineRenderer), Sounds.PlayLooping(sounds.GetStartSpinSound()), Spin.SpinStart(Engine, 0, new Vector2D(0f, config.SpinSpeed), config.AccelerationDuration));
		}

		private AbstractIntervalAction AnticipationSpinStop(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IList<IReelAnimationActivator> anticipatorActivators, IReelSoundModel sounds)
		{
			int[] countedReels = new int[config.AnticipationIcons.Length];
			int[] foundIcons = new int[config.AnticipationIcons.Length];
			bool anticipationOver = false;
			List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
			Vector2D velocity = new Vector2D(0f, config.AnticipatedSpinSpeed);
			// The borders, the enumerator override and the acceleration of the matching reels all
			// happen at once, while the plan is being built; only the steps added to actions are
			// deferred.
			List<int> sameReels = FindTheSameReels(viewReels);
			_borders.Start(sameReels);
			_enumerator.SetSpecificReels(sameReels);
			foreach (int sameReel in sameReels)
			{
				Engine.ChangeVelocity(sameReel, velocity, config.AcceleratedDuration);
			}
			// Replays the reel-stop sound from its beginning each time the engine reports that a
			// reel changed direction.
			void OnChangeDirection(int obj)
			{
				ISoundPlayerWrapper stopReelSound = sounds.GetStopReelSound();
				if (stopReelSound != null)
				{
					stopReelSound.Stop();
					stopReelSound.Play();
				}
			}
			// The handler is attached as the first step and removed as the last, so it is only
			// active while this plan plays.
			actions.Add(new FuncIntervalAction(delegate
			{
				Engine.ReelDirectionChange += OnChangeDirection;
			}, useEndOfFrame: true));
			bool settedSound = false;
			for (int i = 0; i < viewReels.Count; i++)
			{
				// Copied so that each closure keeps the reel index of this iteration.
				int closureReel = i;
				// Index of the first action added for this reel; the else branch may later replace
				// the delay at this index with a longer one.
				int count = actions.Count;
				// Only the lowest reel of the group reaches this branch, because sameReels is
				// emptied once the group is handled and the loop index jumps past the group.
				if (sameReels.Contains(closureReel))
				{
					// Copy of the matching reels, taken because sameReels is cleared below. The copy
					// is what the deferred stop closure iterates over.
					List<int> antReels = new List<int>(sameReels);
					actions.Add(ActionPlans.Delay(config.ContinueDurationAnticipating));
					actions.Add(new FuncIntervalAction(delegate
					{
						_enumerator.ResetSpecificReels();
						foreach (int reel in antReels)
						{
							// Every group reel is stopped with the first reel's column, which
							// equals every other column in the group because FindTheSameReels only
							// groups identical columns.
							Engine.Stop(reel, viewReels[closureReel]);
						}
					}, useEndOfFrame: true));
					actions.Add(ActionPlans.Delay(spinConfig.SpinStopDelay));
					// Each group reel counts as an anticipation reel, whether or not it is listed
					// in config.AnticipationReels[0].
					foreach (int groupReel in sameReels)
					{
						countedReels[0]++;
						if (viewReels[groupReel].Contains(config.AnticipationIcons[0]))
						{
							foundIcons[0]++;
							ReelAnticipatorStart(config, anticipatorActivators, sounds, actions, groupReel);
						}
					}
					actions.Add(new FuncIntervalAction(_borders.Stop, useEndOfFrame: false));
					sameReels.Clear();
					// Moves the index to the group's last reel, and the loop's i++ then goes on
					// with the first reel after it. Example: group [1,2,3] seen at i=1 gives i=3,
					// so the next iteration is i=4.
					i += antReels.Count - 1;
					// Remaining anticipation reels plus icons already found give the best total
					// still possible, and below MinIconsForWin a win is out of reach. Example: 5
					// anticipation reels, 3 counted, 1 found and a minimum of 3 give 5-3+1=3, so
					// anticipation goes on.
					if (config.AnticipationReels[0].Length - countedReels[0] + foundIcons[0] < config.MinIconsForWin[0])
					{
						bool isLose = foundIcons[0] < config.MinIconsForWin[0];
						if (isLose)
						{
							anticipationOver = true;
						}
						actions.Add(new FuncIntervalAction(delegate
						{
							for (int k = 0; k < config.AnticipationReels[0].Length; k++)
							{
								if (isLose)
								{
									anticipatorActivators[0].Stop(k, -1, config.AnticipationIcons[0], -1);
								}
								StopAnticipatorSound(sounds, k, config.AnticipationIcons[0]);
							}
						}, useEndOfFrame: true));
					}
					// Starts the acceleration sound once the group leaves the count one icon short
					// of a win, as long as reels remain to stop.
					if (i + 1 < viewReels.Count && foundIcons[0] >= config.MinIconsForWin[0] - 1 && !settedSound)
					{
						settedSound = true;
						actions.Add(Sounds.Play(sounds.GetReelAccelerationSound()));
					}
				}
				else
				{
					actions.Add(ActionPlans.Delay(spinConfig.SpinStopDelay));
					actions.Add(new FuncIntervalAction(delegate
					{
						Engine.Stop(closureReel, viewReels[closureReel]);
					}, useEndOfFrame: true));
					// After the acceleration sound has started, every later reel stop except the
					// last one restarts it.
					if (settedSound && i + 1 < viewReels.Count)
					{
						ISoundPlayerWrapper reelAccelerationSound = sounds.GetReelAccelerationSound();
						actions.Add(Sounds.Stop(reelAccelerationSound));
						actions.Add(Sounds.Play(reelAccelerationSound));
					}
					// Marks the position just after this reel's stop and sound actions, so an
					// inserted acceleration sequence runs before the anticipator start that is
					// appended later.
					int insertIndex = actions.Count;
					// anticipationOver stays set after anticipation has been ruled out, so later reels only
					// stop and count nothing.
					if (!anticipationOver && Array.IndexOf(config.AnticipationReels[0], i) != -1)
					{
						countedReels[0]++;
						if (foundIcons[0] >= config.MinIconsForWin[0] - 1)
						{
							// Replaces the SpinStopDelay at index count with the longer
							// anticipation delay once at most one icon is missing. Example: with a
							// minimum of 3 and 2 found, every further anticipation reel waits
							// ContinueDurationAnticipating before it stops.
							actions[count] = ActionPlans.Delay(config.ContinueDurationAnticipating);
						}
						if (viewReels[i].Contains(config.AnticipationIcons[0]))
						{
							foundIcons[0]++;
							// Reaching exactly one icon short of the minimum triggers
							// acceleration: after this reel stops, every later reel is sped up to
							// AnticipatedSpinSpeed.
							if (foundIcons[0] == config.MinIconsForWin[0] - 1)
							{
								List<AbstractIntervalAction> accelerationActions = new List<AbstractIntervalAction>();
								accelerationActions.Add(Spin.WaitForStopReel(Engine, closureReel));
								if (!settedSound)
								{
									accelerationActions.Add(Sounds.Play(sounds.GetReelAccelerationSound()));
									settedSound = true;
								}
								accelerationActions.Add(new FuncIntervalAction(delegate
								{
									for (int m = closureReel + 1; m < Engine.ReelConfig.ReelCount; m++)
									{
										Engine.ChangeVelocity(m, velocity, config.AcceleratedDuration);
									}
								}, useEndOfFrame: true));
								actions.Insert(insertIndex, new SequenceInterval(accelerationActions));
							}
							else
							{
								actions.Add(Spin.WaitForStopReel(Engine, closureReel));
							}
							ReelAnticipatorStart(config, anticipatorActivators, sounds, actions, closureReel);
						}
						else if (config.AnticipationReels[0].Length - countedReels[0] + foundIcons[0] < config.MinIconsForWin[0])
						{
							if (foundIcons[0] != 0)
							{
								actions.Add(Spin.WaitForStopReel(Engine, closureReel));
								bool isLose2 = foundIcons[0] < config.MinIconsForWin[0];
								actions.Add(new FuncIntervalAction(delegate
								{
									for (int j = 0; j < config.AnticipationReels[0].Length; j++)
									{
										if (isLose2)
										{
											anticipatorActivators[0].Stop(config.AnticipationReels[0][j], 0, config.AnticipationIcons[0], 0);
										}
										StopAnticipatorSound(sounds, j, config.AnticipationIcons[0]);
									}
								}, useEndOfFrame: true));
							}
							anticipationOver = true;
						}
					}
				}
			}
			// After all reels stop, the anticipator sounds of every configured reel are silenced,
			// the acceleration sound ends and the direction handler is removed.
			actions.Add(Spin.WaitForSlotStop(Engine));
			actions.Add(new FuncIntervalAction(delegate
			{
				for (int k = 0; k < config.AnticipationIcons.Length; k++)
				{
					for (int l = 0; l < config.AnticipationReels[k].Length; l++)
					{
						StopAnticipatorSound(sounds, config.AnticipationReels[k][l], config.AnticipationIcons[0]);
					}
				}
			}, useEndOfFrame: true));
			actions.Add(Sounds.Stop(sounds.GetReelAccelerationSound()));
			actions.Add(new FuncIntervalAction(delegate
			{
				Engine.ReelDirectionChange -= OnChangeDirection;
			}, useEndOfFrame: true));
			return new SequenceInterval(actions);
		}

		public override AbstractIntervalAction BuildScatterLineAnimation(List<TelmeRia.Core.ReelNetAPI.Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
		{
			// The free spins line animation plays to its end before the base scatter animation
			// starts.
			return new SequenceInterval(BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds), base.BuildScatterLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds));
		}

		protected override List<AbstractIntervalAction> MakeScatterSequenceActions(List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds, List<AbstractIntervalAction> startWilds, List<AbstractIntervalAction> stopWilds, AnimationLinesData data)
		{
			List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
			// Silences the spin sound, then runs the line animations and their sounds side by side
			// between the start and the stop of the wild animations.
			actions.Add(Sounds.Stop(sounds.GetStartSpinSound()));
			actions.Add(new ParallelInterval(startWilds));
			actions.Add(new ParallelInterval(Line.StartLineAnimations(Engine, lineRenderer, data, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator), StartLineSound(Engine, data, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, WildEnumerator, viewReels, wildActivator)));
			actions.Add(new ParallelInterval(stopWilds));
			return actions;
		}

		/// <summary>
		/// Batch 0 is read without a check, so at least one batch is required. Batch 0 only adds a
		/// delay, and each later batch plays one icon sound for that batch's duration.
		/// </summary>
		public static AbstractIntervalAction StartLineSound(ReelEngine engine, AnimationLinesData animationData, string animation, float blinkDuration, int blinkIterations, IReelSoundModel sounds, List<IconDescr> wildIcons, IWildEnumerator wildEnumerator, List<List<int>> viewReels, IReelAnimationActivator wildActivator = null)
		{
			List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
			if (animationData[0].LinesBatch.Count != 0)
			{
				// Batch 0 waits one full blink cycle by default. When a wild activator is given,
				// this becomes the cycle animation length of the first wild icon found in that
				// batch.
				float firstBatchDelay = Line.Blink(null, blinkDuration, blinkIterations).DurationInMilliseconds;
				if (wildActivator != null && animationData[0].Wilds.Count > 0)
				{
					IconIndex iconIndex = animationData[0].IconsBatch.FindAll((IconIndex p) => wildIcons.Any((IconDescr wild) => wild.IconIndex == p.DrawableIndex)).FirstOrDefault();
					if (iconIndex != null)
					{
						firstBatchDelay = wildActivator.AnimationDuration(iconIndex.Reel, iconIndex.Line, iconIndex.DrawableIndex, WildActivator.CycleAnimation);
					}
				}
				actions.Add(ActionPlans.Delay(firstBatchDelay));
			}
			for (int i = 1; i < animationData.Count; i++)
			{
				// batchDuration keeps the longest named animation among the batch's animated
				// icons. Icons that are not animated affect neither the duration nor the choice of
				// sound.
				float batchDuration = 0f;
				int soundIconIndex = -1;
				foreach (IconIndex batchIcon in animationData[i].IconsBatch)
				{
					if (!batchIcon.IsAnimated)
					{
						continue;
					}
					if (engine.IconModel.Icon(batchIcon.DrawableIndex, animated: true, batchIcon.Reel) is ControlNode controlNode && controlNode.Actions.TryGetValue(animation, out AbstractAction value))
					{
						float durationInMilliseconds = ((AbstractIntervalAction)value).DurationInMilliseconds;
						if (durationInMilliseconds > batchDuration)
						{
							batchDuration = durationInMilliseconds;
						}
					}
					// When the batch holds wilds, the wild cycle duration replaces the running
					// maximum. It uses the last wild found, with the current icon's reel and line,
					// and later icons can still raise the value.
					if (animationData[i].Wilds.Count > 0 && wildActivator != null)
					{
						int wildDrawableIndex = -1;
						foreach (IconIndex batchWild in animationData[i].IconsBatch.Where((IconIndex icon) => wildIcons.Any((IconDescr wild) => wild.IconIndex == icon.DrawableIndex)))
						{
							wildDrawableIndex = batchWild.DrawableIndex;
						}
						if (wildDrawableIndex != -1)
						{
							int wildIconIndex = wildEnumerator.GetIconIndex(wildDrawableIndex, batchIcon.Reel, viewReels);
							batchDuration = wildActivator.AnimationDuration(batchIcon.Reel, batchIcon.Line, wildIconIndex, WildActivator.CycleAnimation);
						}
					}
					// The sound comes from the first animated icon that is neither a wild nor
					// drawable index 2. If no icon qualifies, the batch's first icon is used, and
					// an empty batch passes -1.
					if (soundIconIndex == -1 && !(wildIcons.Any((IconDescr wildIcon) => wildIcon.IconIndex == batchIcon.DrawableIndex) || batchIcon.DrawableIndex == 2))
					{
						soundIconIndex = batchIcon.DrawableIndex;
					}
				}
				if (soundIconIndex == -1 && animationData[i].IconsBatch.Count > 0)
				{
					soundIconIndex = animationData[i].IconsBatch.First().DrawableIndex;
				}
				ISoundPlayerWrapper iconSound = engine.IconModel.GetIconSound(soundIconIndex);
				actions.Add(Sounds.Play(iconSound));
				actions.Add(ActionPlans.Delay(batchDuration));
				actions.Add(Sounds.Stop(iconSound));
			}
			// An EmptyIntervalAction is returned only when batch 0 has no lines and no other
			// batches exist.
			if (actions.Count > 0)
			{
				return new SequenceInterval(actions);
			}
			return new EmptyIntervalAction();
		}

		private static void StopAnticipatorSound(IReelSoundModel sounds, int reelIndex, int iconIndex)
		{
			// A null sound is skipped.
			sounds.GetAnticipatorSound(reelIndex, iconIndex)?.Stop();
		}

		/// <summary>
		/// Appends a deferred step that starts the first anticipator activator on one reel for the
		/// first anticipation icon and silences that reel's anticipator sound.
		/// </summary>
		private static void ReelAnticipatorStart(IAnticipationConfig config, IList<IReelAnimationActivator> anticipatorActivators, IReelSoundModel sounds, List<AbstractIntervalAction> actions, int antReel)
		{
			actions.Add(new FuncIntervalAction(delegate
			{
				int iconId = config.AnticipationIcons[0];
				anticipatorActivators[0].Start(antReel, -1, iconId, iconId);
				StopAnticipatorSound(sounds, antReel, iconId);
			}, useEndOfFrame: true));
		}

		/// <summary>
		/// Returns the first run of neighbouring reels with identical columns, in ascending order,
		/// or an empty list. Example: columns A,B,B,B,C give [1,2,3]. The scan stops at the first
		/// mismatch after a match, so any later run is ignored, and columns are compared over the
		/// left column's length.
		/// </summary>
		private List<int> FindTheSameReels(List<List<int>> viewReels)
		{
			List<int> sameReels = new List<int>();
			bool foundMatch = false;
			for (int i = 0; i < viewReels.Count - 1; i++)
			{
				int leftReel = i;
				int rightReel = i + 1;
				List<int> leftColumn = viewReels[leftReel];
				List<int> rightColumn = viewReels[rightReel];
				bool columnsMatch = true;
				for (int j = 0; j < viewReels[i].Count; j++)
				{
					if (leftColumn[j] != rightColumn[j])
					{
						columnsMatch = false;
						break;
					}
				}
				if (columnsMatch)
				{
					foundMatch = true;
					if (!sameReels.Contains(leftReel))
					{
						sameReels.Add(leftReel);
					}
					if (!sameReels.Contains(rightReel))
					{
						sameReels.Add(rightReel);
					}
				}
				else if (foundMatch)
				{
					break;
				}
			}
			return sameReels;
		}
	}
}
