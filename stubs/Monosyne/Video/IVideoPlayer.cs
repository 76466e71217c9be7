// Stand-in for the engine's Monosyne.Video.IVideoPlayer: a player of a video; here only the bounds of its frames.
namespace Monosyne.Video
{
    public interface IVideoPlayer
    {
        Rectangle FrameBounds { get; }
    }
}
