// Stand-in for the engine's Monosyne.Scene.V3.ParticleRendererNode: a particle renderer; nothing is drawn.
namespace Monosyne.Scene.V3
{
    public class ParticleRendererNode : AbstractNode
    {
        public ParticleRendererNode(Game game) : base(game)
        {
        }
    }
}
