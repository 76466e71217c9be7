// Stand-in for the engine's Monosyne.Scene.V3.Widgets.MaskTextureNode: a container masked by a texture; nothing is drawn.
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Widgets
{
    public class MaskTextureNode : ContainerNode
    {
        public MaskTextureNode(Game game) : base(game)
        {
        }
    }
}
