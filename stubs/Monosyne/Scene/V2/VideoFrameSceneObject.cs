// Stand-in for the engine's Monosyne.Scene.V2.VideoFrameSceneObject: a video's frames; nothing is played.
using Monosyne.Video;

namespace Monosyne.Scene.V2
{
    public class VideoFrameSceneObject : SceneObject
    {
        public VideoFrameSceneObject(Game game) : base(game)
        {
        }

        public VideoDescription VideoDescription { get; set; }
    }
}
