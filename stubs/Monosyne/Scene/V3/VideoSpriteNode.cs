// Stand-in for the engine's Monosyne.Scene.V3.VideoSpriteNode: a video sprite; nothing is played.
namespace Monosyne.Scene.V3
{
    public class VideoSpriteNode : AbstractNode
    {
        public VideoSpriteNode(Game game) : base(game)
        {
        }

        /// <summary>The texture of the frame being shown; none, as no video plays.</summary>
        public Graphics.Texture2D VideoFrame => null;

        /// <summary>The number of the frame being shown; the first, as no video plays.</summary>
        public int Frame => 0;
    }
}
