/*
 * Builds Monosyne interval actions that drive a reel game: staggered reel starts and stops,
 * anticipation on stopping reels, sound cues, and the win-line presentation. Each builder collects
 * its steps in a list and returns one SequenceInterval or ParallelInterval, so a caller runs the
 * whole plan as a single action. Waits hook ReelEngine events when the plan is built and unhook
 * themselves after the event they need, which releases the sequence. StartLineAnimations and
 * StartLineSound walk the same AnimationLinesData batches, so their timings line up: batch 0 holds
 * all winning lines at once and later batches hold one each.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Datas.Autoload;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelsSceneObjects;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Base = Monosyne.Actions.AbstractAction;
using ColoringLine = TelmeRia.Core.Lines.ColoringLine;
using GameComponentExtensions = Monosyne.Ext.GameComponentExtensions;
using TelmeRia.Core.BaseGame.Config;
using Vector2D = Monosyne.Vector2D;
using TelmeRia.Core.Sounds;

namespace TelmeRia.Core.BaseGame
{
	public static class ActionPlans
	{
		/// <summary>
		/// Converts a float millisecond value to an empty action of that length; Math.Round uses
		/// banker's rounding, so 250.6 gives 251 and 250.5 gives 250.
		/// </summary>
		public static AbstractIntervalAction Delay(float time)
		{
			return new EmptyIntervalAction(0) {DurationInMilliseconds = (int) Math.Round(time)};
		}

		public static class Spin
		{
			/// <summary>
			/// Produces one step per reel, each lasting reelsDelay and carrying its reel index,
			/// with reelsNumberChange hooked to every step's ValueChange. Chained in a sequence,
			/// reels 0 to reelsCount - 1 are handled in order, spaced reelsDelay apart. A
			/// reelsCount of zero gives an empty sequence.
			/// </summary>
			public static AbstractIntervalAction ReelAction(int reelsCount, int reelsDelay, Action<int> reelsNumberChange)
			{
				var result = new List<AbstractIntervalAction>();
				for (var i = 0; i < reelsCount; i++)
				{
					var item = new DiscreteIntervalAction<int>().WithParameters(reelsDelay, i);
					item.ValueChange += reelsNumberChange;
					result.Add(item);
				}
				return new SequenceInterval(result);
			}

			/// <summary>
			/// Starts every reel in turn and holds the plan until each reel has raised
			/// ReelAccelerated.
			/// </summary>
			private static AbstractIntervalAction WaitForAccelerateReels(ReelEngine engine, int delay, Vector2D velocity, int accelerationTime)
			{
				var spinStart = ReelAction(engine.ReelConfig.ReelCount, delay, reel =>
				{
					engine.Start(reel, velocity, accelerationTime);
				});
				// This wait is not ended by time; the handler below ends it with End() once all
				// reels have reported.
				var wait = new EmptyIntervalAction(0);
				wait.DurationInMilliseconds = (int) Math.Round(double.NegativeInfinity);
				// One bit per reel, all set at first. With 5 reels the mask is 31 (binary 11111),
				// and acceleration of reel 2 clears bit 2, leaving 27.
				var reelAccelerateMask = (1 << engine.ReelConfig.ReelCount) - 1;
				// The handler is declared before it is assigned so the lambda can unsubscribe
				// itself after the last reel; otherwise it would stay attached to the engine.
				Action<int> OnReelAccelerated = null;
				OnReelAccelerated = reel =>
				{
					reelAccelerateMask &= ~(1 << reel);
					if (reelAccelerateMask == 0)
					{
						wait.End();
						engine.ReelAccelerated -= OnReelAccelerated;
					}
				};
				engine.ReelAccelerated += OnReelAccelerated;
				// The parallel action completes only after both the staggered starts and the
				// acceleration wait have finished.
				return new ParallelInterval(wait, spinStart);
			}

			public static AbstractIntervalAction SpinStart(ReelEngine engine, int delay, Vector2D velocity, int accelerationTime)
			{
				return WaitForAccelerateReels(engine, delay, velocity, accelerationTime);
			}

			/// <summary>
			/// Works like SpinStart, but each reel that finishes accelerating is switched at once
			/// to the anticipated spin speed and has anticipator activator 1 started on it.
			/// </summary>
			public static AbstractIntervalAction ReSpinStart(ReelEngine engine, int delay, Vector2D velocity, int accelerationTime, IAnticipationConfig config, IList<IReelAnimationActivator> anticipatorActivators)
			{
				var spinStart = ReelAction(engine.ReelConfig.ReelCount, delay, reel =>
				{
					engine.Start(reel, velocity, accelerationTime);
				});
				var speedUpVelocity = new Vector2D(0, config.AnticipatedSpinSpeed);
				var wait = new EmptyIntervalAction(0);
				wait.DurationInMilliseconds = (int) Math.Round(double.NegativeInfinity);
				var reelAccelerateMask = (1 << engine.ReelConfig.ReelCount) - 1;
				Action<int> OnReelAccelerated = null;
				OnReelAccelerated = reel =>
				{
					// The speed change happens per reel as its acceleration ends, over
					// AcceleratedDuration, before the mask bookkeeping.
					engine.ChangeVelocity(reel, speedUpVelocity, config.AcceleratedDuration);
					anticipatorActivators[1].Start(reel, 1, -1, config.AnticipationIcons[1]);
					reelAccelerateMask &= ~(1 << reel);
					if (reelAccelerateMask == 0)
					{
						wait.End();
						engine.ReelAccelerated -= OnReelAccelerated;
					}
				};
				engine.ReelAccelerated += OnReelAccelerated;
				return new ParallelInterval(wait, spinStart);
			}

			/// <summary>
			/// Stops the reels one after another, each on its column from viewReels. For each reel
			/// it first stops anticipator activator 1, then plays the stop-reel sound. viewReels
			/// needs at least one entry per reel.
			/// </summary>
			public static AbstractIntervalAction ReSpinStop(ReelEngine engine, int delay, List<List<int>> viewReels, IReelSoundModel sounds, IList<IReelAnimationActivator> anticipatorActivators)
			{
				return ReelAction(engine.ReelConfig.ReelCount, delay, reel =>
				{
					anticipatorActivators[1].Stop(reel, 1, -1, 2);
					engine.Stop(reel, viewReels[reel]);
					sounds.GetStopReelSound().Play();
				});
			}

			/// <summary>
			/// Same staggered stop as ReSpinStop, without touching anticipator activators.
			/// </summary>
			public static AbstractIntervalAction RegularSpinStop(ReelEngine engine, int delay, List<List<int>> viewReels, IReelSoundModel sounds)
			{
				return ReelAction(engine.ReelConfig.ReelCount, delay, reel =>
				{
					engine.Stop(reel, viewReels[reel]);
					sounds.GetStopReelSound().Play();
				});
			}

			/// <summary>
			/// Subscription happens when the plan is built, not when the wait runs, so a stop of
			/// that reel that arrives earlier still sets Skip. Events for other reels are ignored,
			/// and the handler detaches after the matching one.
			/// </summary>
			public static AbstractIntervalAction WaitForStopReel(ReelEngine engine, int reelNumber)
			{
				var wait = new WaitAction();
				Action<int> OnReelStoped = null;
				OnReelStoped = reel =>
				{
					if (reel == reelNumber)
					{
						wait.Skip = true;
						engine.ReelStoped -= OnReelStoped;
					}
				};
				engine.ReelStoped += OnReelStoped;
				return wait;
			}

			/// <summary>
			/// Releases on the engine's SlotsStoped event, which carries no reel index, and then
			/// detaches.
			/// </summary>
			public static AbstractIntervalAction WaitForSlotStop(ReelEngine engine)
			{
				var wait = new WaitAction();
				Action onSlotStoped = null;
				onSlotStoped = () =>
				{
					wait.Skip = true;
					engine.SlotsStoped -= onSlotStoped;
				};
				engine.SlotsStoped += onSlotStoped;
				return wait;
			}

			/// <summary>
			/// Builds the stop plan for a spin that may hit anticipation, stopping reels one at a
			/// time. For each anticipator in config, the plan counts how many of its icons have
			/// landed. Once one more icon would reach MinIconsForWin[0], it speeds up the reels
			/// still spinning. It drops the anticipator once a win can no longer be reached.
			/// </summary>
			public static AbstractIntervalAction AnticipationSpinStop(
				ReelEngine engine,
				List<List<int>> viewReels,
				IAnticipationConfig config,
				ISpinConfig spinConfig,
				IList<IReelAnimationActivator> anticipatorActivators,
				IReelSoundModel sounds)
			{
				// Per anticipator: how many of its reels have been reached so far, how many of
				// those showed its icon, and whether it has been given up.
				var anticipatorIconsCount = new int[config.AnticipationIcons.Length];
				var iconCant = new int[config.AnticipationIcons.Length];
				var stopAnticipation = new bool[config.AnticipationIcons.Length];

				var playList = new List<AbstractIntervalAction>();

				var velocity = new Vector2D(0, config.AnticipatedSpinSpeed);

				// Restarts the stop sound from the beginning on each direction change of any reel
				// while this plan runs. The plan's first step hooks it and its last step unhooks
				// it.
				Action<int> playstop = obj =>
				{
					var stopReelSound = sounds.GetStopReelSound();
					if (stopReelSound != null)
					{
						stopReelSound.Stop();
						stopReelSound.Play();
					}
				};
				
				playList.Add(new FuncIntervalAction(() =>
				{
					engine.ReelDirectionChange += playstop;
				}));
				
				
				// Decisions are made here while building, from the known result in viewReels; only
				// the chosen actions run later.
				for (var i = 0; i < viewReels.Count; i++)
				{
					var closureReel = i;

					// The index is kept so this reel's default stop delay can be swapped for a
					// longer one if an anticipator is already one icon short.
					var DelayIndex = playList.Count;
					playList.Add(Delay(spinConfig.SpinStopDelay));
					playList.Add(new FuncIntervalAction(() =>
					{
						engine.Stop(closureReel, viewReels[closureReel]);
					}));

					// Acceleration steps for this reel go here, right after its stop call and
					// ahead of anything later anticipators append for the same reel.
					var insertIndex = playList.Count;
					for (var anticipatorNum = 0; anticipatorNum < config.AnticipationIcons.Length; anticipatorNum++)
					{
						// Skips anticipators already given up and those whose reel list does not
						// include this reel.
						if (stopAnticipation[anticipatorNum] || !config.AnticipationReels[anticipatorNum].Contains(i))
						{
							continue;
						}
						anticipatorIconsCount[anticipatorNum]++;
						int closureAnticipator = anticipatorNum;
						// With MinIconsForWin[0] = 3, an anticipator that already has 2 icons
						// makes this reel wait ContinueDurationAnticipating instead of
						// SpinStopDelay before stopping.
						if (iconCant[closureAnticipator] >= config.MinIconsForWin[0] - 1)
						{
							playList[DelayIndex] = Delay(config.ContinueDurationAnticipating);
						}
						// A reel also counts as a hit when it shows one of the extra icons listed
						// for this anticipator, provided that list exists and has an entry at this
						// index.
						var isAdditionalAnticipationIconsExist = config.AdditionalAnticipationIcons != null && config.AdditionalAnticipationIcons.Count() > anticipatorNum && viewReels[closureReel].Any((x) => config.AdditionalAnticipationIcons[anticipatorNum].Contains(x)); // carrying bonus check
						if (viewReels[closureReel].Contains(config.AnticipationIcons[anticipatorNum]) || isAdditionalAnticipationIconsExist) // we have an iterested icon or we have carrying bonus
						{
							iconCant[closureAnticipator]++;
							if (iconCant[closureAnticipator] == config.MinIconsForWin[0] - 1) // starting speeding up
							{
								// On reaching MinIconsForWin[0] - 1: after this reel stops, the
								// acceleration sound plays and every later reel switches to the
								// anticipated speed. With a minimum of 3, hits on reels 0 and 1
								// trigger this on reel 1 and speed up reels 2 onward.
								var actions = new List<AbstractIntervalAction>();
								actions.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));
								actions.Add(ActionPlans.Sounds.Play(sounds.GetReelAccelerationSound()));
								actions.Add(new FuncIntervalAction(() =>
								{
									for (var reel = closureReel + 1; reel < engine.ReelConfig.ReelCount; reel++)
									{
										engine.ChangeVelocity(reel, velocity, config.AcceleratedDuration);
									}
								}));
								playList.Insert(insertIndex, new SequenceInterval(actions)); // speeding up must be perform before this is stop by "WaitForStopReel"
							}
							else
							{
								// Other hits only hold the plan until this reel has stopped, so
								// the anticipator animation below starts on a landed reel.
								playList.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));
							}


							int num = anticipatorNum;
							// Starts this anticipator's animation on the reel, and its per-reel
							// anticipator sound if one exists.
							playList.Add(new FuncIntervalAction(() =>
							{
								anticipatorActivators[num].Start(closureReel, closureAnticipator, config.AnticipationIcons[closureAnticipator],
									config.AnticipationIcons[closureAnticipator]);
								sounds.GetAnticipatorSound(closureReel, closureAnticipator)?.Play();
							}));
						}
						else if (config.AnticipationReels[anticipatorNum].Length - anticipatorIconsCount[anticipatorNum] + iconCant[closureAnticipator] < config.MinIconsForWin[0])
						{
							// This branch runs when hits on all unseen reels still could not reach
							// the minimum: with 5 anticipation reels, 3 seen and 0 hits, 5 - 3 + 0
							// = 2 < 3. If some hits had landed, the plan waits for this reel,
							// stops the acceleration sound and plays the lose stop on every reel
							// of the anticipator.
							if (iconCant[closureAnticipator] != 0)
							{
								playList.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));
								playList.Add(ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound()));
								var num = anticipatorNum;
								var isLose = iconCant[anticipatorNum] < config.MinIconsForWin[0];
								playList.Add(new FuncIntervalAction(() =>
								{
									for (int j = 0; j < config.AnticipationReels[closureAnticipator].Length; j++)
									{
										if (isLose)
											anticipatorActivators[num].Stop(config.AnticipationReels[closureAnticipator][j],
												closureAnticipator, config.AnticipationIcons[closureAnticipator], closureAnticipator); // force lose animation
										sounds.GetAnticipatorSound(j, closureAnticipator)?.Stop();
									}
								}));
							}
							// Marks the anticipator as given up, so later reels no longer count
							// toward it or get a longer delay for it.
							stopAnticipation[anticipatorNum] = true;
						}
					}
				}

				// After all reels, the plan waits for the whole slot to stop, silences every
				// anticipator sound and the acceleration sound, then detaches the direction-change
				// handler.
				playList.Add(ActionPlans.Spin.WaitForSlotStop(engine));
				playList.Add(new FuncIntervalAction(() =>
				{

					for (int i = 0; i < config.AnticipationIcons.Length; i++)
					{
						for (int j = 0; j < config.AnticipationReels[i].Length; j++)
						{
							sounds.GetAnticipatorSound(config.AnticipationReels[i][j], i)?.Stop();
						}
					}
				}));
				playList.Add(ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound()));
				playList.Add(new FuncIntervalAction(() =>
				{
					engine.ReelDirectionChange -= playstop;
				}));
				return new SequenceInterval(playList);
			}
		}

		public static class Sounds
		{
			/// <summary>
			/// A null sound gives a step that does nothing.
			/// </summary>
			public static AbstractIntervalAction Play(ISoundPlayerWrapper sound)
			{
				return new FuncIntervalAction(() => { sound?.Play(); });
			}

			/// <summary>
			/// Marks the sound as looping, then asks a nearby state machine to handle the "sound"
			/// event. The sound is played directly only when no state machine is found.
			/// </summary>
			public static AbstractIntervalAction PlayLooping(ISoundPlayerWrapper sound)
			{
				return new FuncIntervalAction(() =>
				{
					if (sound != null)
					{
						sound.Loop = true;
						if (!IsCanUseStateMachine(sound.Root, "sound"))
						{
							sound.Play();
						}
					}
				});
			}

			/// <summary>
			/// Sends "stop_sound" to a nearby state machine, and stops the sound directly only if
			/// there is none.
			/// </summary>
			public static AbstractIntervalAction Stop(ISoundPlayerWrapper sound)
			{
				return new FuncIntervalAction(() =>
				{
					if (sound != null)
					{
						if (!IsCanUseStateMachine(sound.Root, "stop_sound"))
						{
							sound.Stop();
						}
					}
				});
			}

			/// <summary>
			/// Same as Stop, but the state machine gets "fade_out"; without one the sound stops at
			/// once, with no fade.
			/// </summary>
			public static AbstractIntervalAction FadeStop(ISoundPlayerWrapper sound)
			{
				return new FuncIntervalAction(() =>
				{
					if (sound != null)
					{
						if (!IsCanUseStateMachine(sound.Root, "fade_out"))
						{
							sound.Stop();
						}
					}
				});
			}

			/// <summary>
			/// Looks for a state machine on the sound's parent, then on the grandparent, so at most
			/// two levels are checked. When one is found it receives the named event and true is
			/// returned, so the caller leaves the sound itself alone.
			/// </summary>
			private static bool IsCanUseStateMachine(GameComponent sound, string name)
			{
				var prefab = GameComponentExtensions.GetParent(sound);
				if (prefab != null)
				{
					if (prefab.GetStateMachine() == null)
					{
						prefab = GameComponentExtensions.GetParent(prefab);
					}
					if (prefab?.GetStateMachine() != null)
					{
						prefab.GetStateMachine().SendEvent(new Monosyne.Events.ParamEvent<string>(name));
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Audio counterpart of StartLineAnimations. For batch 0 it plays the win sound for one
			/// line blink, or for the first wild's cycle animation if wilds are present. It then
			/// plays each later batch's icon sound for the length of that batch's animation.
			/// </summary>
			public static AbstractIntervalAction StartLineSound(
				ReelEngine engine,
				AnimationLinesData animationData,
				string animation,
				float blinkDuration,
				int blinkIterations,
				IReelSoundModel sounds,
				List<IconDescr> wildIcons,
				IWildEnumerator wildEnumerator,
				List<List<int>> viewReels,
				IReelAnimationActivator wildActivator = null)
			{
				var result = new List<AbstractIntervalAction>();

				if (animationData[0].LinesBatch.Count != 0)
				{
					// Blink is built only to read its length. Its null renderer is dereferenced
					// only by the value-change handler, and this action is never scheduled.
					float lineInterval = ActionPlans.Line.Blink(null, blinkDuration, blinkIterations).DurationInMilliseconds;
					if (wildActivator != null && animationData[0].Wilds.Count > 0)
					{
						// The first wild is the first icon in batch 0 whose drawable index is one
						// of the wild icons.
						var firstWild = animationData[0].IconsBatch.FindAll(p => wildIcons.Any(wild => wild.IconIndex == p.DrawableIndex)).FirstOrDefault();
						if (firstWild != null)
						{
							lineInterval = wildActivator.AnimationDuration(firstWild.Reel, firstWild.Line, firstWild.DrawableIndex, WildActivator.CycleAnimation);
						}
					}
					result.Add(ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()));
					result.Add(ActionPlans.Sounds.Play(sounds.GetWinSound()));
					result.Add(ActionPlans.Delay(lineInterval));
					result.Add(ActionPlans.Sounds.Stop(sounds.GetWinSound()));
				}

				for (var i = 1; i < animationData.Count; i++)
				{
					// A batch's duration is the longest "animation" action among its animated
					// icons. If the batch has wilds, the wild cycle length replaces it.
					var animationLength = 0.0f;
					var drawableIndex = -1;
					foreach (var iconIndex in animationData[i].IconsBatch)
					{
						if (iconIndex.IsAnimated)
						{
							var iconGameComponent = engine.IconModel.Icon(iconIndex.DrawableIndex, true, iconIndex.Reel);
							Monosyne.Actions.Interval.AbstractIntervalAction action;
							if (iconGameComponent != null
								&& iconGameComponent.GetActions().TryGetValue(animation, out action)
								&& action.DurationInMilliseconds > animationLength)
								animationLength = action.DurationInMilliseconds;

							if (animationData[i].Wilds.Count > 0 && wildActivator != null)
							{
								// Takes the drawable index of the last wild in the batch, since
								// the loop keeps overwriting it.
								int wilded = -1;
								foreach (var wild in animationData[i].IconsBatch.Where(icon => wildIcons.Any(wild => wild.IconIndex == icon.DrawableIndex)))
								{
									wilded = wild.DrawableIndex;
								}
								if (wilded != -1)
								{
									var wildIndex = wildEnumerator.GetIconIndex(wilded, iconIndex.Reel, viewReels);
									animationLength = wildActivator.AnimationDuration(
											iconIndex.Reel,
											iconIndex.Line,
											wildIndex,
											WildActivator.CycleAnimation);
								}
							}
							// The sound source is the first animated icon that is neither a wild
							// nor drawable index 2.
							if (drawableIndex == -1)
							{
								if (!(wildIcons.Any(wildIcon => wildIcon.IconIndex == iconIndex.DrawableIndex) || iconIndex.DrawableIndex == 2))
								{
									drawableIndex = iconIndex.DrawableIndex;
								}
							}

						}
					}
					// Falls back to the batch's first icon; an empty batch leaves -1, which is
					// passed to GetIconSound as is.
					if (drawableIndex == -1 && animationData[i].IconsBatch.Count > 0)
					{
						drawableIndex = animationData[i].IconsBatch.First().DrawableIndex;
					}
					var sound = engine.IconModel.GetIconSound(drawableIndex);
					result.Add(ActionPlans.Sounds.Play(sound));
					result.Add(ActionPlans.Delay(animationLength));
					result.Add(ActionPlans.Sounds.Stop(sound));
				}
				if (result.Count > 0)
				{
					return new SequenceInterval(result);
				}
				return new EmptyIntervalAction(0);
			}
		}

		public static class Line
		{
			public static Monosyne.Actions.Interval.AbstractIntervalAction Blink(IReelsLinesObject renderer, float blinkDuration, int iterations)
			{
				// Applies the same alpha to every line the renderer currently draws, keeping their
				// colours.
				Action<System.Byte> OnValueChange = alpha =>
				{
					foreach (var line in renderer.DrawableLines)
					{
						var prevColor = line.Color;
						line.Color = new Monosyne.Color(prevColor.R, prevColor.G, prevColor.B, alpha);
					}
				};

				// Byte interpolation: at amount 0.5 from 255 to 0, 255 + (0 - 255) * 0.5 = 127.5,
				// which is cast to 127.
				var fadeIn = new InterpolateIntervalAction<byte>().WithParameters(blinkDuration, 0, 255, (v1, v2, amount) => (byte) (v1 + (v2 - v1) * (amount)));
				fadeIn.ValueChange += OnValueChange;

				var fadeOut = new InterpolateIntervalAction<byte>().WithParameters(blinkDuration, 255, 0, (v1, v2, amount) => (byte) (v1 + (v2 - v1) * (amount)));
				fadeOut.ValueChange += OnValueChange;

				// Each iteration fades the lines out, then back in, with each half taking
				// blinkDuration.
				return new RepeatInterval(new SequenceInterval(fadeOut, fadeIn), iterations);
			}

			/// <summary>
			/// Looks up the stopped entity when the step runs, not when the plan is built. A
			/// missing entity is skipped, breaking into the debugger only when one is attached.
			/// </summary>
			public static Monosyne.Actions.Interval.AbstractIntervalAction StartAnimationOnIcon(ReelEngine engine, int reelIndex, int lineIndex, string animation)
			{
				return new FuncIntervalAction(() =>
				{
					var istance = engine.GetStopedEntity(reelIndex, lineIndex);
					if (istance != null)
					{
						engine.StartAnimation(istance, animation);
					}
					else if (System.Diagnostics.Debugger.IsAttached)
					{
						System.Diagnostics.Debugger.Break();
					}
				});
			}

			/// <summary>
			/// Mirror of StartAnimationOnIcon that stops the named animation.
			/// </summary>
			public static Monosyne.Actions.Interval.AbstractIntervalAction StopAnimationOnIcon(ReelEngine engine, int reelIndex, int lineIndex, string animation)
			{
				return new FuncIntervalAction(() =>
				{
					var istance = engine.GetStopedEntity(reelIndex, lineIndex);
					if (istance != null)
					{
						engine.StopAnimation(istance, animation);
					}
					else if (System.Diagnostics.Debugger.IsAttached)
					{
						System.Diagnostics.Debugger.Break();
					}
				});
			}

			/// <summary>
			/// Method designated to add line masks to be drawn during animation
			/// </summary>
			public static Monosyne.Actions.Interval.AbstractIntervalAction AddLinesToDraw(IReelsLinesObject renderer, List<ColoringLine> lines)
			{
				// Clearing first restores alpha and empties the list, so only the given lines are
				// drawn.
				return new SequenceInterval(ActionPlans.Line.ClearLines(renderer), new FuncIntervalAction(() =>
				{
					renderer.DrawableLines.AddRange(lines);
				}));
			}

			public static Monosyne.Actions.Interval.AbstractIntervalAction ClearLines(IReelsLinesObject renderer)
			{
				return new FuncIntervalAction((() =>
				{
					// Alpha is reset to 255 before removal, so line objects drawn again later do
					// not keep the alpha a blink left them at.
					foreach (var line in renderer.DrawableLines)
					{
						var prevColor = line.Color;
						line.Color = new Monosyne.Color(prevColor.R, prevColor.G, prevColor.B, 255); ;
					}
					renderer.DrawableLines.Clear();
				}));
			}


			/// <summary>
			/// Builds the visual win presentation. Batch 0 shows all winning lines together and
			/// starts every wild's cycle animation. Each later batch stops wilds that leave, starts
			/// wilds that join, runs "repeated" on its icons, blinks its lines and then clears
			/// them. The blink is stretched to animationLength whenever that is positive.
			/// </summary>
			public static Monosyne.Actions.Interval.AbstractIntervalAction StartLineAnimations(
				ReelEngine engine,
				IReelsLinesObject renderer,
				AnimationLinesData animationData,
				string animation,
				float blinkDuration,
				int blinkIterations,
				List<IconDescr> wildIcons,
				IWildEnumerator wildEnumerator,
				List<List<int>> viewReels,
				IReelAnimationActivator wildActivator = null)
			{
				var animationLength = 0.0f;
				// One blink action is reused as the step for every batch.
				var lineInterval = ActionPlans.Line.Blink(renderer, blinkDuration, blinkIterations);
				var result = new List<AbstractIntervalAction>();
				//line[0] and wild[0] animation
				if (animationData[0].LinesBatch.Count > 0)
				{
					result.Add(ActionPlans.Line.AddLinesToDraw(renderer, animationData[0].LinesBatch));
					if (wildActivator != null && animationData[0].Wilds.Count > 0)
					{
						IconIndex firstWild = null;
						foreach (var icon in animationData[0].IconsBatch)
						{
							if (wildIcons.Any(p => p.IconIndex == icon.DrawableIndex))
							{
								firstWild = icon;
								break;
							}
						}
						if (firstWild != null)
						{
							animationLength = wildActivator.AnimationDuration(firstWild.Reel, firstWild.Line, firstWild.DrawableIndex, WildActivator.CycleAnimation);
						}

						result.Add(new FuncIntervalAction(() =>
						{
							for (int i = 0; i < animationData[0].Wilds.Count; i++)
							{
								var wildedReel = animationData[0].Wilds[i];
								foreach (var iconIndex in animationData[0].IconsBatch.FindAll(p => p.Reel == wildedReel))
								{
									var reel = viewReels[iconIndex.Reel].Count;
									var pos = viewReels[iconIndex.Reel].GetRange(iconIndex.Line, reel - iconIndex.Line).TakeWhile(p => p == iconIndex.DrawableIndex).Count();
									var wildPosition = wildEnumerator.GetIconPosition(iconIndex.Line, pos);
									var animationIndex = wildEnumerator.GetIconIndex(iconIndex.DrawableIndex, iconIndex.Reel, viewReels);
									wildActivator.Start(iconIndex.Reel, wildPosition, animationIndex, WildActivator.CycleAnimation);
								}
							}
						}, false));
					}
					// With a positive wild duration the blink is wrapped to last that long;
					// otherwise it runs for its own length.
					result.Add(animationLength > 0 ? new TimedIntervalAction(lineInterval, animationLength) : lineInterval);
				}
				//line[0] and wild[0] animation

				for (var i = 1; i < animationData.Count; i++)
				{
					animationLength = 0.0f;

					//lines and wilds deactivating 
					var prev = new HashSet<IconIndex>(animationData[i - 1].IconsBatch);
					var same = new HashSet<IconIndex>(animationData[i].IconsBatch);

					prev.ExceptWith(same);
					same.ExceptWith(prev);
					foreach (var wild in prev)
					{
						var wildIndex = wild.DrawableIndex;
						if (wildIcons.Any(p => p.IconIndex == wildIndex) && wildActivator != null) //if sequance contain wild - stop it
						{
							var reel = wild.Reel;
							var pos = wild.Line;
							var column = viewReels[reel].Count;
							var wildsCount = viewReels[reel].GetRange(pos, column - pos).TakeWhile(p => p == wild.DrawableIndex).Count(); //reel wild count
							var wildIndexInWilds = wildEnumerator.GetIconIndex(wild.DrawableIndex, reel, viewReels); //index in wild.json
							var wildPosition = wildEnumerator.GetIconPosition(pos, wildsCount); //index in wild raw from wild.json

							var Previtem = pos > 0 ? pos - 1 : pos;
							if (pos != Previtem && viewReels[reel][Previtem] == wild.DrawableIndex)
							{
								for (var idx = pos; idx >= 0; idx--)
								{
									if (viewReels[reel][idx] != wild.DrawableIndex){
										break;
									}
									wildPosition = wildEnumerator.GetIconPosition(idx, wildsCount++);
								}
							}

							// The stop runs in sequence before the new batch's starts, using the
							// position captured above.
							result.Add(new FuncIntervalAction(() =>
							{
								wildActivator.Stop(reel, wildPosition, wildIndexInWilds, WildActivator.CycleAnimation);
							})); //will stop wild on first line if there are two wilds on two last lines on the same reel if we have column == 2 and line-wild animation
						}
					}

					// Uses the same position search as the stopped wilds, so a started animation
					// sits at the same slot index.
					foreach (var wild in same)
					{
						var wildIndex = wild.DrawableIndex;
						if (wildIcons.Any(p => p.IconIndex == wildIndex) && wildActivator != null) //if sequance contain wild - start it
						{
							var reel = wild.Reel;
							var pos = wild.Line;
							var column = viewReels[reel].Count;
							var wildDrawableIndex = wild.DrawableIndex;
							var wildsCount = viewReels[reel].GetRange(pos, column - pos).TakeWhile(p => p == wildDrawableIndex).Count(); //reel wild count
							var wildIndexInWilds = wildEnumerator.GetIconIndex(wild.DrawableIndex, reel, viewReels); //index in wild.json
							var wildPosition = wildEnumerator.GetIconPosition(pos, wildsCount); //index in wild raw from wild.json

							var Previtem = pos > 0 ? pos - 1 : pos;
							if (pos != Previtem && viewReels[reel][Previtem] == wild.DrawableIndex)
							{
								for (var idx = pos; idx >= 0; idx--)
								{
									if (viewReels[reel][idx] != wild.DrawableIndex){
										break;
									}
									wildPosition = wildEnumerator.GetIconPosition(idx, wildsCount++);
								}
							}

							result.Add(new FuncIntervalAction(() =>
							{
								wildActivator.Start(reel, wildPosition, wildIndexInWilds, WildActivator.CycleAnimation);
							}, false)); //will start wild on first line if there are two wilds on two last lines on the same reel if we have column == 2 and line-wild animation
						}
					}

					// Animated icons set the batch duration from their named animation, replaced
					// by the first wild's cycle length when the batch has wilds, and then get
					// "repeated" started. When a wild activator is given, non-animated icons take
					// the wild cycle length of their own cell, overwriting the value from earlier
					// icons.
					foreach (var iconIndex in animationData[i].IconsBatch)
					{
						if (iconIndex.IsAnimated)
						{
							var iconGameComponent = engine.IconModel.Icon(iconIndex.DrawableIndex, true, iconIndex.Reel);
							Monosyne.Actions.Interval.AbstractIntervalAction action;
							if (iconGameComponent != null
								&& iconGameComponent.GetActions().TryGetValue(animation, out action)
								&& action.DurationInMilliseconds > animationLength)
								animationLength = action.DurationInMilliseconds;

							if (animationData[i].Wilds.Count > 0 && wildActivator != null)
							{
								IconIndex firstWild = null;
								foreach (var icon in animationData[i].IconsBatch)
								{
									if (wildIcons.Any(p => p.IconIndex == icon.DrawableIndex))
									{
										firstWild = icon;
										break;
									}
								}
								if (firstWild != null)
								{
									animationLength = wildActivator.AnimationDuration(iconIndex.Reel, firstWild.Line, firstWild.DrawableIndex, WildActivator.CycleAnimation);
								}
							}

							result.Add(ActionPlans.Line.StartAnimationOnIcon(engine, iconIndex.Reel, iconIndex.Line, "repeated"));
						}
						else
						{
							if (wildActivator != null)
							{
								animationLength = wildActivator.AnimationDuration(iconIndex.Reel, iconIndex.Line, iconIndex.DrawableIndex, WildActivator.CycleAnimation);
							}
						}
					}
					// For each batch: show its lines, blink for the batch duration, stop
					// "repeated" on all its icons, then clear the lines.
					result.Add(ActionPlans.Line.AddLinesToDraw(renderer, animationData[i].LinesBatch));
					result.Add(animationLength > 0 ? new TimedIntervalAction(lineInterval, animationLength) : lineInterval);
					foreach (var iconIndex in animationData[i].IconsBatch)
					{
						result.Add(ActionPlans.Line.StopAnimationOnIcon(engine, iconIndex.Reel, iconIndex.Line, "repeated"));
					}
					result.Add(ActionPlans.Line.ClearLines(renderer));
				}
				// An empty result gives a zero-length action instead of an empty sequence.
				if (result.Count > 0)
				{
					return new SequenceInterval(result);
				}
				return new EmptyIntervalAction(0);
			}
		}
	}
}
