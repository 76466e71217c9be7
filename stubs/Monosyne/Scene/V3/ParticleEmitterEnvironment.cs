// Stand-in for the engine's particle emitter settings (Monosyne.Scene.V3): how many particles a layer may have alive;
// no limit unless one is set (0 emits no new particle).
namespace Monosyne.Scene.V3
{
    public class ParticleEmitterEnvironment
    {
        public int ParticleLimit { get; set; } = int.MaxValue;
    }
}
