// Stand-in for the engine's Monosyne.Video.VideoDescription: the size of a video's frames.
namespace Monosyne.Video
{
    public class VideoDescription
    {
        public float FrameWidth { get; set; }

        public float FrameHeight { get; set; }
    }
}
