// Stand-in for the engine's Monosyne.Scene.V3.ColorCorrectionNode: a container that colours its children; nothing is drawn.
namespace Monosyne.Scene.V3
{
    public class ColorCorrectionNode : ContainerNode
    {
        public ColorCorrectionNode(Game game) : base(game)
        {
        }
    }
}
