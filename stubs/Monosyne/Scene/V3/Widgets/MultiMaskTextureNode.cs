// Stand-in for the engine's Monosyne.Scene.V3.Widgets.MultiMaskTextureNode: a container masked by several textures;
// nothing is drawn.
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Widgets
{
    public class MultiMaskTextureNode : ContainerNode
    {
        public MultiMaskTextureNode(Game game) : base(game)
        {
        }
    }
}
