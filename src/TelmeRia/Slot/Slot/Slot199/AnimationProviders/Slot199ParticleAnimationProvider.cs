/*
 * Builds a particle flight in three steps. First the particle node gets the start state. Then it
 * moves linearly from the start node to the destination node over the configured
 * ParticleFlyDuration. Last it gets the end state. The duration is read once, in the constructor.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.SlotCommon.Slot199;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot199.AnimationProviders
{
	internal class Slot199ParticleAnimationProvider : IParticleAnimationProvider
	{
		private readonly int _particleFlyDuration;

		public Slot199ParticleAnimationProvider(Slot199Config config)
		{
			_particleFlyDuration = config.ParticleFlyDuration;
		}

		public AbstractIntervalAction GetParticleFlyAnimation(
			AbstractNode startFlyObject,
			ControlNode particleObject,
			AbstractNode flyDestinationObject,
			string startState,
			string endState)
		{
			var changeToStartIndexAction = new FuncIntervalAction(() => particleObject.PostStateMachineEvent(startState));
			var changeToEndIndexAction = new FuncIntervalAction(() => particleObject.PostStateMachineEvent(endState));

			var action = new MoveFromToObjectActionV3(particleObject, startFlyObject, flyDestinationObject)
			{
				DurationInMilliseconds = _particleFlyDuration,
				InterpolateFunction = Vector2D.LinearInterpolationDelegate
			};
			// The order matters: the state events wrap the move, so the end state posts only after
			// the flight finishes.
			return new SequenceInterval(new List<AbstractIntervalAction> {changeToStartIndexAction, action, changeToEndIndexAction});
		}
	}
}
