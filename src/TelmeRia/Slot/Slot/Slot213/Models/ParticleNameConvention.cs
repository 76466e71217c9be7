/*
 * Supplies a fixed particle resource path through the particle name convention.
 */
namespace TelmeRia.Slot.Slot.Slot213.Models
{
	class ParticleNameConvention : IParticleNameConvention
	{
		public string ParticleResourcesPath => "slot/particle.object";
	}
}
