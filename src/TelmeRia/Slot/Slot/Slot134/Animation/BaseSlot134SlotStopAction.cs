/*
 * Builds the reel-stop sequence for this slot, and the actions that wind down an anticipation that
 * ended without enough icons to win. CreateReelStopAction makes one Slot134SingleReelStopAction
 * per reel from the stop parameters the base class supplies. StopAnticipatorForIndex finds the
 * anticipated reels and stops their anticipator visuals and sounds. It then stops the acceleration
 * sound and finally hands those reels to Slot134ChangeVelocityFromReelAction, which returns them
 * to the configured spin speed when the sequence runs.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Actions.Stop;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.AnimationActivators;

namespace TelmeRia.Slot.Slot.Slot134.Animation
{
	class BaseSlot134SlotStopAction: SlotStopAction
	{
		public BaseSlot134SlotStopAction(
			ReelEngine engine,
			List<List<int>> viewReels,
			ISpinConfig spinConfig,
			IAnticipationConfig anticipationConfig,
			IReelSoundModel sounds, 
			IReelAnimationActivator anticipatorActivator) : base(engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivator) { }

		protected override AbstractIntervalAction CreateReelStopAction(int reel, ReelStopParams parameters)
		{
			return new Slot134SingleReelStopAction(Engine, reel, ViewReels[reel], parameters.Delay, parameters.ShowAnticipator, AnticipationConfig,
														parameters.AddAccelerationFromNextReel, Sounds, AnticipatorActivator);
		}

		protected override IEnumerable<AbstractIntervalAction> StopAnticipatorForIndex(int index, int count)
		{
			var actions = new List<AbstractIntervalAction>();
			// Acts only on a failed anticipation: with MinIconsForWin[index] = 3, a count of 1 or
			// 2 yields actions, while 0 or 3 and above return the empty list.
			if (count > 0 && count < AnticipationConfig.MinIconsForWin[index])
			{
				int reelIndex = index;
				// Keeps the positions of reels showing this index's anticipation icon, then
				// intersects them with the reels configured for anticipation; Intersect also drops
				// duplicate positions.
				var anticipatedReels = ViewReels.Select((r, i) => new { Reels = r, Index = i }).
					Where(r => ContainsOnReel(r.Reels, AnticipationConfig.AnticipationIcons[index])).
					Select(r => r.Index).
					Intersect(AnticipationConfig.AnticipationReels[reelIndex]).ToArray();
				foreach (var reel in anticipatedReels)
				{
					// Each iteration captures its own reel value for the deferred Stop call; a
					// null activator turns the call into a no-op.
					actions.Add(new FuncIntervalAction(() => AnticipatorActivator?.Stop(reel, index, -1, index), true));
					actions.Add(new StopSoundAction(Sounds.GetAnticipatorSound(reel, index)));
				}
				actions.Add(new StopSoundAction(Sounds.GetReelAccelerationSound()));
				Vector2D velocity = new Vector2D(0, SpinConfig.SpinSpeed);
				// Added last, after the sounds stop, so the anticipated reels go back to normal
				// spin speed with zero duration.
				actions.Add(new Slot134ChangeVelocityFromReelAction(Engine, velocity, 0, anticipatedReels));
			}
			return actions;
		}
	}

	public class Slot134ChangeVelocityFromReelAction : BaseAction
	{
		private readonly ReelEngine _engine;
		private readonly int _startReelId;
		private readonly Vector2D _velocity;
		private readonly int _duration;
		private readonly int _lastReel;
		private readonly IEnumerable<int> _reels;

		public Slot134ChangeVelocityFromReelAction(ReelEngine engine, Vector2D velocity, int duration, IEnumerable<int> reels)
		{
			_engine = engine;
			_velocity = velocity;
			_duration = duration;
			_reels = reels;
		}

		protected override AbstractIntervalAction Build()
		{
			// The reels are enumerated when the action runs, not when it is built, and each gets
			// the same velocity and duration.
			return new FuncIntervalAction(() => { foreach (var reel in _reels) _engine.ChangeVelocity(reel, _velocity, _duration); });
		}
	}
}
