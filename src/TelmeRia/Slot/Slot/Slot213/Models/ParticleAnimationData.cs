/*
 * Immutable bundle holding the component that flies plus the names of its start and end fly
 * particle states.
 */
using Monosyne.Components;

namespace TelmeRia.Slot.Slot.Slot213.Models
{
	class ParticleAnimationData
	{
		public GameComponent ObjectToFly { get; }
		public string StartFlyParticleState { get; }
		public string EndFlyParticleState { get; }

		public ParticleAnimationData(GameComponent objectToFly, string startFlyParticleState, string endFlyParticleState)
		{
			ObjectToFly = objectToFly;
			StartFlyParticleState = startFlyParticleState;
			EndFlyParticleState = endFlyParticleState;
		}
	}
}
