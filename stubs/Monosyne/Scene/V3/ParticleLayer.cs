// Stand-in for the engine's particle layer (Monosyne.Scene.V3): a layer of a particle effect and its emitter settings.
namespace Monosyne.Scene.V3
{
    public class ParticleLayer
    {
        public ParticleEmitterEnvironment EmitterEnvironment { get; } = new ParticleEmitterEnvironment();
    }
}
