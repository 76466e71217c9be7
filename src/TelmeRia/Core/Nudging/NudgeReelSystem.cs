/*
 * Drives reel nudges in two steps. NugdeReel stores the win tape for a reel and tags every
 * stoppable entity on that reel with a NudgeCalculationInfo (offset and velocity), a velocity and
 * a relocation flag. On the next Update, each tagged entity gets its slot index, a snapped final
 * position, a final enumeration index and a constant-velocity interpolation that lasts just long
 * enough to travel offset symbols. The info component is then removed, so each nudge is computed
 * only once.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core.Icons;
using Monosyne;
using Monosyne.Entities;
using Monosyne.Utils;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.EntityTools;
using ReelsEngine.Nudging;

namespace TelmeRia.Core.Nudging
{
	public class NudgeReelSystem : AbstractSystem
	{
		protected readonly IIconEnumerator Enumerator;
		protected readonly EntityComponentCollection Components;
		protected readonly IArrayHolder<Entity> Shifted;
		protected readonly IArrayHolder<Entity> Stoppable;
		protected readonly float SymbolHeight;

		protected IReelsConfig Config { get; }

		public NudgeReelSystem(Engine engine, IIconEnumerator enumerator, IReelsConfig config, EntityComponentCollection components) : base(engine)
		{
			Config = config;
			Enumerator = enumerator;
			Components = components;
			SymbolHeight = config.SymbolSize.Y;

			// Entities that have both a pending nudge and a reel index; the holder's Array is read
			// fresh each frame.
			var shiftedFilter = EntityExtensions.GetFilterByIndex(engine, Components.NudgeCalculationInfo, Components.ReelIndex);
			Shifted = engine.GetEntities(shiftedFilter);

			// Every reel entity with a position; NugdeReel picks from these the ones on the
			// requested reel.
			var stoppableFilter = EntityExtensions.GetFilterByIndex(engine, Components.ReelIndex, Components.Position);
			Stoppable = engine.GetEntities(stoppableFilter);
		}

		public override void Update(GameTime time)
		{
			var shifted = Shifted.Array;
			if (shifted.Length == 0)
			{
				return;
			}

			foreach (var shiftedElement in shifted)
			{
				var nudgeCalculationInfo = shiftedElement.Get<NudgeCalculationInfo>(Components.NudgeCalculationInfo);
				var velocity = nudgeCalculationInfo.Velocity.Y;
				var position = shiftedElement.Get<Vector2D>(Components.Position);
				var sign = Math.Sign(velocity);

				// This is the time to cover offset symbols at this speed: with SymbolHeight 100,
				// offset 2 and velocity -400, |(-1 * 100 * 2) / -400| = 0.5.
				var duration = Math.Abs(new Vector2D(0f, sign * SymbolHeight * (float)nudgeCalculationInfo.EnumerationOffset).Y / velocity);
				var constantVelocity = new Vector2D(0f, velocity);
				// The start and end velocities are equal, so this interpolation keeps one speed
				// for the whole duration.
				var brakingInterpolation = new VelocityInterpolation().WithParameters(duration, constantVelocity, constantVelocity, Vector2D.LinearInterpolationDelegate).WithTimeFunction(MathHelper.LinearFloatInterpolationDelegate);
				// Floor turns Y into a slot index, rounding down: Y 250 with height 100 gives 2,
				// and Y -30 gives -1.
				var positionInReel = (int)Math.Floor(position.Y / SymbolHeight);
				// Moves the index by offset in the direction of travel. For a negative sign,
				// (uint)-1 wraps in the default unchecked context, so this subtracts: index 10
				// with offset 2 gives 8.
				var finalEnumerationIndex = shiftedElement.Get<uint>(Components.EnumerationIndex) + nudgeCalculationInfo.EnumerationOffset * (uint)sign;

				// Entities in negative slots get their final components but are not registered
				// with the enumerator.
				if (positionInReel >= 0)
				{
					Enumerator.SetMappedWinIndex(shiftedElement.Get<int>(Components.ReelIndex), positionInReel, finalEnumerationIndex);
				}

				shiftedElement.Add<int>(Components.PositionInReel, positionInReel);
				shiftedElement.Add<bool>(Components.CalculationReady, true);
				shiftedElement.Add<VelocityInterpolation>(Components.BrakingInterpolate, brakingInterpolation);
				// X is kept, and Y snaps down to a multiple of SymbolHeight.
				shiftedElement.Add<Vector2D>(Components.FinalPosition, new Vector2D(position.X, positionInReel * SymbolHeight));
				shiftedElement.Add<uint>(Components.FinalEnumerationIndex, finalEnumerationIndex);
				// Without this component the entity no longer matches the Shifted filter, so the
				// next Update does not process it again.
				shiftedElement.Remove<NudgeCalculationInfo>(Components.NudgeCalculationInfo);
			}
		}
		/// <summary>
		/// Sets the reel's win tape before marking its entities, and the final targets are only
		/// computed on the next Update.
		/// </summary>
		public virtual void NugdeReel(int reel, uint offset, IList<int> winTape, Vector2D velocity)
		{
			Enumerator.SetWinTapes(reel, winTape);
			foreach (var entity in Stoppable.Array)
			{
				if (reel == entity.Get<int>(Components.ReelIndex))
				{
					var value = new NudgeCalculationInfo
					{
						EnumerationOffset = offset,
						Velocity = velocity
					};
					entity.Add<int>(Components.RelocatedFlag, 0);
					entity.Add<NudgeCalculationInfo>(Components.NudgeCalculationInfo, value);
					entity.Add<Vector2D>(Components.Velocity, velocity);
				}
			}
		}
	}
}
