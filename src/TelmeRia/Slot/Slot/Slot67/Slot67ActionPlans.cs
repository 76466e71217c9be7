/*
 * Builds the timed action plans that start and stop this slot's reels and links them to reel
 * engine events. Per-reel steps go into a sequence in which each run of neighbouring super-symbol
 * reels becomes one parallel step. Each step's callback starts or stops its reel on the engine. A
 * start plan finishes only when every reel has reported acceleration, and a stop plan finishes
 * when the engine reports that the whole slot has stopped. Engine handlers are added when a plan
 * is built, and each one removes itself on the engine event that ends its plan.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Core;
using System;
using System.Linq;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using TelmeRia.Core.BaseGame;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot67
{
	public static class Slot67ActionPlans
	{
		public static class Spin
		{
			/// <summary>
			/// Returns a sequence with one step per reel, and each step passes its reel index to
			/// reelsNumberChange. A run of consecutive super-symbol reels becomes a single parallel
			/// step: each reel in the run gets delay 0 except the last, which gets reelsDelay.
			/// Example with 5 reels and super reels {1,2,3}: the steps are reel 0, parallel(1,2,3),
			/// reel 4, so reels 1 to 3 act as one step.
			/// </summary>
			static private AbstractIntervalAction ReelsAction(int reelsCount, int reelsDelay, int[] superSymbolReels, Action<int> reelsNumberChange)
			{
				var actions = new List<AbstractIntervalAction>();
				var superIconActions = new List<AbstractIntervalAction>(superSymbolReels.Length);
				for (int reel = 0; reel < reelsCount; ++reel)
				{
					if (superSymbolReels.Contains(reel))
					{
						if (superSymbolReels.Contains(reel + 1))
						{		
							superIconActions.Add (SingleReelAction (reel, 0, reelsNumberChange));
						}
						else
						{
							superIconActions.Add (SingleReelAction (reel, reelsDelay, reelsNumberChange));
							actions.Add (new ParallelInterval (superIconActions));
							superIconActions.Clear ();
						}
					}
					else
					{
						actions.Add(SingleReelAction(reel, reelsDelay, reelsNumberChange));
					}
				}
				return new SequenceInterval(actions);
			}

			/// <summary>
			/// Wraps one reel as a discrete interval action with the delay and the reel index as
			/// parameters. The callback is attached to its ValueChange event, so it receives the
			/// int value the action reports.
			/// </summary>
			static private AbstractIntervalAction SingleReelAction(int reel, int delay, Action<int> reelsNumberChange)
			{
				var action = new DiscreteIntervalAction<int>().WithParameters(delay, reel);
				action.ValueChange += reelsNumberChange;
                return action;
			}

			/// <summary>
			/// Starts every reel through ReelsAction and runs it beside an empty wait action. The
			/// parallel result therefore lasts until each reel has raised ReelAccelerated, not just
			/// until the start calls have been made.
			/// </summary>
			static private AbstractIntervalAction WaitForAccelerateReels(ReelEngine engine, int delay, Vector2D velocity, int accelerationTime, int[] superSymbolReels)
			{
                AbstractIntervalAction spinDelayAction = ReelsAction(engine.ReelConfig.ReelCount, delay, superSymbolReels, (reel) =>
                {
                    engine.Start(reel, velocity, accelerationTime);
                });
				AbstractIntervalAction wait = new EmptyIntervalAction ();
				// Сбрасывание нужно для того, чтобы экшн экшн четко отработал до конца
				wait.DurationInMilliseconds = -int.MaxValue;
				// Keeps one bit per reel: with 5 reels the mask is 0b11111 (31). Each acceleration
				// clears its reel's bit, so a repeated event for the same reel changes nothing,
				// and the wait ends once every bit is cleared.
				int reelAccelerateMask = (1 << engine.ReelConfig.ReelCount) - 1;               
                // Declared before it is assigned so the lambda can refer to itself when
                // unsubscribing.
                Action<int> onReelAccelerated = null;
				onReelAccelerated = (reel) => {
					reelAccelerateMask &= ~(1 << reel);
					if(reelAccelerateMask == 0) {
						wait.End();
						engine.ReelAccelerated -= onReelAccelerated;
					}
				};
				engine.ReelAccelerated += onReelAccelerated;
                return new ParallelInterval(
                    wait,
                    spinDelayAction
                );
			}

			static public AbstractIntervalAction SpinStart(ReelEngine engine, int delay, Vector2D velocity, int accelerationTime, int[] superSymbolReels)
			{
				return WaitForAccelerateReels(engine, delay, velocity, accelerationTime, superSymbolReels);
			}

			/// <summary>
			/// Stops every reel on its final symbols in the grouped order, then waits for the whole
			/// slot to stop while bonus icons blink.
			/// </summary>
			static public AbstractIntervalAction RegularSpinStop(ReelEngine engine, int delay, int[] superSymbolReels,
				List<List<int>> viewReels, IAnticipationConfig config, IReelSoundModel sounds, int bonusIconId)
			{
				// Holds, for each reel, the row of the first bonus icon, or -1 when the reel has
				// none (List.IndexOf); ShowBlink depends on this -1.
				var bonusIcons = viewReels.Select((t) => t.IndexOf(bonusIconId)).ToList();
				return new SequenceInterval(new List<AbstractIntervalAction>{
                    ReelsAction(engine.ReelConfig.ReelCount, delay, superSymbolReels, (reel) =>
                    {
                        engine.Stop(reel, viewReels[reel]);
                    }),
					WaitForSlotStop(engine, bonusIcons, bonusIconId, config, sounds)
				});
			}

			/// <summary>
			/// Stop plan with anticipation: it works like RegularSpinStop, but once enough reels
			/// show the bonus icon it speeds up the remaining reels and holds them before each
			/// later stop.
			/// </summary>
			static public AbstractIntervalAction AnticipationSpinStop(ReelEngine engine, 
				List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig,
				IList<Core.AnimationActivators.IReelAnimationActivator> anticipatorActivators, 
				IReelSoundModel sounds, 
				int bonusIconId)
			{
				var bonusIcons = viewReels.Select((List<int> t) => t.IndexOf(bonusIconId)).ToList();
				// Running count of reels that show the bonus icon, up to and including the current
				// one. The SlotsStoped handler reads it after the loop has finished, when it holds
				// the total.
				int bonusIconsCount = 0;

                var superSymbolReels = spinConfig.SymbolReels;
                var velocity = new Vector2D(0.0f, config.AnticipatedSpinSpeed);
                
                Action<int> reelsNumberChange = (reel) =>
                {
					engine.Stop(reel, viewReels[reel]);
                };

                Action onSlotStoped = null;
                onSlotStoped = () =>
                {
					engine.SlotsStoped -= onSlotStoped;
                    // With MinIconsForWin[0] = 3, this stops the acceleration sound when at least
                    // 2 reels carried the bonus icon.
                    if (bonusIconsCount >= config.MinIconsForWin[0] - 1)
                    {
						ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound());
                    }
                };

                engine.SlotsStoped += onSlotStoped;

				var actions = new List<AbstractIntervalAction>();
				var superIconActions = new List<AbstractIntervalAction>(superSymbolReels.Length);
				for(int reel = 0; reel < engine.ReelConfig.ReelCount; ++reel)
				{
					if(viewReels[reel].Contains(bonusIconId))
					{
						bonusIconsCount++;
					}
					if (superSymbolReels.Contains(reel))
					{
						if (superSymbolReels.Contains(reel + 1))
						{							
							superIconActions.Add(SingleReelAction(reel, 0, reelsNumberChange));
						}
						else
						{							
							superIconActions.Add(SingleReelAction(reel, spinConfig.SpinStopDelay, reelsNumberChange));
							actions.Add(new ParallelInterval(superIconActions));
							superIconActions.Clear();
						}
					}
					else
					{						
						// Becomes true once the count reaches MinIconsForWin[0]. Example with a
						// minimum of 3 and bonus icons on reels 0, 1 and 2: reels 2, 3 and 4 each
						// get a step that plays the acceleration sound, sets every reel from this
						// one to the last to AnticipatedSpinSpeed, and waits
						// ContinueDurationAnticipating before the reel is stopped. Super-symbol
						// reels add to the count but never get this step.
						if(bonusIconsCount > (config.MinIconsForWin[0]-1))
						{
							// A for loop variable is one variable shared by all iterations, so the
							// lambda needs this copy to keep this iteration's reel.
							var reelIndex = reel;
							actions.Add(new SequenceInterval(new List<AbstractIntervalAction>
							{
							    ActionPlans.Sounds.Play(sounds.GetReelAccelerationSound()),							
								new FuncIntervalAction(() =>
								{
								    for (int i = reelIndex; i < engine.ReelConfig.ReelCount; ++i) 
								    {
								        engine.ChangeVelocity(i, velocity, config.AcceleratedDuration);
								    }
								}, true),
								ActionPlans.Delay(config.ContinueDurationAnticipating)
							}));							
						}
						actions.Add(SingleReelAction(reel, spinConfig.SpinStopDelay, reelsNumberChange));
					}
				}

				// Comes after every stop step in the sequence, so the acceleration sound ends here
				// even when the SlotsStoped check does not stop it.
				actions.Add(ActionPlans.Sounds.Stop (sounds.GetReelAccelerationSound()));

				actions.Add(WaitForSlotStop(engine, bonusIcons, bonusIconId, config, sounds));
				return new SequenceInterval(actions);
			}		
            /// <summary>
            /// Returns a wait that completes when the engine raises SlotsStoped. Until then it
            /// restarts the stop-reel sound on each ReelDirectionChange and, as each reel stops,
            /// makes that reel's bonus icon blink when ShowBlink allows it. All three handlers are
            /// removed together on SlotsStoped.
            /// </summary>
            public static AbstractIntervalAction WaitForSlotStop(ReelEngine engine, List<int> bonusIcons, int bonusIconId, IAnticipationConfig config, IReelSoundModel sounds)
			{		
                var wait = new WaitAction();
			    Action<int> playStopReelSound = obj =>
			    {
			        var sound = sounds.GetStopReelSound();
			        // Stopping first makes a sound that is still playing start over; a null sound
			        // is skipped.
			        sound?.Stop();
			        sound?.Play();
			    };
                Action<int> onReelStopped = (reel) => {
					ChangeBonusIconState(engine, ShowBlink(bonusIcons, reel, bonusIconId, config), bonusIconId, reel, "twink", sounds);					
				};
                Action onSlotStoped = null;
                onSlotStoped = () =>
                {
                    wait.Skip = true;
					engine.ReelDirectionChange -= playStopReelSound;
                    engine.ReelStoped -= onReelStopped;
					engine.SlotsStoped -= onSlotStoped;
                };
				engine.ReelDirectionChange += playStopReelSound;
				engine.ReelStoped += onReelStopped;
				engine.SlotsStoped += onSlotStoped;

				return wait;
			}
			/// <summary>
			/// Decides whether a stopped reel's bonus icon should blink. It counts the reels after
			/// position reels as still able to bring a bonus, adds the reels up to that position
			/// that actually show one, and compares the sum with the minimum. Middle reels use
			/// reels = length - 2, so only the last reel counts as still open. With 5 anticipation
			/// reels, a minimum of 3 and bonus icons on reels 0 and 4: reel 0 gives 4 + 1 = 5 and
			/// blinks, while reel 4 gives 0 + 2 = 2 and does not.
			/// </summary>
			private static bool ShowBlink(List<int> bonusIcons, int reel, int bonusIconId, IAnticipationConfig config)
			{
				if(bonusIcons[reel] < 0)
				{
					return false;
				}

				var anticipationIconIndex = Array.IndexOf (config.AnticipationIcons, bonusIconId);
				var reels = reel;

                // Для 2,3 и 4 барабана необходимо учитывать старых символы, потому что каждый старый символ сдвигает реалтвно позиции нового
                if (reel > 0 && reel < config.AnticipationReels[anticipationIconIndex].Length - 1)
                {
                    reels = config.AnticipationReels[anticipationIconIndex].Length - 2;
                }

				var sumLastReelScatter = config.AnticipationReels[anticipationIconIndex].Length - (reels + 1) + bonusIcons.Take(reels + 1).Count(p => p >= 0);
				return sumLastReelScatter >= config.MinIconsForWin[0];
			}

		    /// <summary>
		    /// Does nothing when hasIconOnReel is false. Otherwise it posts the state to the first
		    /// child of the node the icon model returns for the bonus id, then plays this reel's
		    /// anticipator sound when sounds is given.
		    /// </summary>
		    private static void ChangeBonusIconState(ReelEngine engine, bool hasIconOnReel, int bonusIconId, int reel, string state, IReelSoundModel sounds = null)
			{
                if (!hasIconOnReel)
                {
                    return;
                }

                var node = engine.IconModel.Icon(bonusIconId) as ControlNode;

				var child = node.Children [0];
				if(child != null)
				{
					child.PostStateMachineEvent (state);
				}
                if(sounds != null)
                {
                    PlayAnticipatorSound(bonusIconId, reel, sounds);
                }
            }

		    private static void PlayAnticipatorSound(int bonusIconId, int reel, IReelSoundModel sounds)
		    {
                // A null sound for a reel and icon pair is skipped.
                var sound = sounds.GetAnticipatorSound(reel, bonusIconId);
                sound?.Play();
		    }
		}
	}
}
