// Stand-in for the engine's Monosyne.Scene.V3.NinePatchNode: a nine-patch image; nothing is drawn.
namespace Monosyne.Scene.V3
{
    public class NinePatchNode : AbstractNode
    {
        public NinePatchNode(Game game) : base(game)
        {
        }
    }
}
