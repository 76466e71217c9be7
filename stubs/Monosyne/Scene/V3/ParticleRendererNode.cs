// Stand-in for the engine's Monosyne.Scene.V3.ParticleRendererNode: a particle effect (a ParticleNode) that keeps its
// root layer's emitter settings.
namespace Monosyne.Scene.V3
{
    public class ParticleRendererNode : ParticleNode
    {
        public ParticleRendererNode(Game game) : base(game)
        {
        }

        /// <summary>The effect's top layer, whose emitter settings can be changed while it runs.</summary>
        public ParticleLayer RootLayer { get; private set; } = new ParticleLayer();

        /// <summary>Builds the layers anew, so that settings changed while the effect ran are back to their start.</summary>
        public void ReInitialize() => RootLayer = new ParticleLayer();
    }
}
