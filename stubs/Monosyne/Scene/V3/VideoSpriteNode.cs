// Stand-in for the engine's Monosyne.Scene.V3.VideoSpriteNode: a video sprite; nothing is played.
namespace Monosyne.Scene.V3
{
    public class VideoSpriteNode : AbstractNode
    {
        public VideoSpriteNode(Game game) : base(game)
        {
        }
    }
}
