// Stand-in for the engine's Monosyne.Scene.V3.VideoPlayerNode: a node that plays a video through its player
// component; nothing is played or drawn.
using Monosyne.Video;

namespace Monosyne.Scene.V3
{
    public class VideoPlayerNode : AbstractNode
    {
        public VideoPlayerNode(Game game) : base(game)
        {
        }

        public VideoPlayerComponent PlayerComponent { get; } = new VideoPlayerComponent();
    }
}
