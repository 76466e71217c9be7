// Stand-in for the engine's Monosyne.Scene.V3.FadeNode: a container that fades its children; nothing is drawn.
namespace Monosyne.Scene.V3
{
    public class FadeNode : ContainerNode
    {
        public FadeNode(Game game) : base(game)
        {
        }
    }
}
