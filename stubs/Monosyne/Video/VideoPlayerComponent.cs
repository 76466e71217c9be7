// Stand-in for the engine's video player component: holds the player a video node plays with; nothing is played.
namespace Monosyne.Video
{
    public class VideoPlayerComponent
    {
        public IVideoPlayer Player { get; set; }
    }
}
