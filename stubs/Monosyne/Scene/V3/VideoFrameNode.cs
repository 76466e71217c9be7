// Stand-in for the engine's Monosyne.Scene.V3.VideoFrameNode: a node that shows the frames of a video through a
// texture renderer; nothing is played or drawn.
using Monosyne.Renderers;

namespace Monosyne.Scene.V3
{
    public class VideoFrameNode : AbstractNode
    {
        public VideoFrameNode(Game game) : base(game)
        {
        }

        public TextureRenderer TextureRenderer { get; } = new TextureRenderer();
    }
}
