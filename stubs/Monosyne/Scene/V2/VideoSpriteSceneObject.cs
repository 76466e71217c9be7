// Stand-in for the engine's Monosyne.Scene.V2.VideoSpriteSceneObject: a video shown as a sprite; nothing is played.
namespace Monosyne.Scene.V2
{
    public class VideoSpriteSceneObject : SceneObject
    {
        public VideoSpriteSceneObject(Game game) : base(game)
        {
        }
    }
}
