// Stand-in for the engine's Monosyne.Scene.V3.SoundNode: a sound in the scene; it plays nothing.
namespace Monosyne.Scene.V3
{
    public class SoundNode : AbstractNode
    {
        public SoundNode(Game game) : base(game)
        {
        }
    }
}
