// Stand-in for the engine's Monosyne.Scene.V3.SoundModelNode: a node that holds a sound model; nothing is played.
namespace Monosyne.Scene.V3
{
    public class SoundModelNode : AbstractNode
    {
        public SoundModelNode(Game game) : base(game)
        {
        }
    }
}
