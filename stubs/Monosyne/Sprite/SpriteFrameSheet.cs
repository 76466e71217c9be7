// Stand-in for the engine's Monosyne.Sprite.SpriteFrameSheet: a texture and the frames cut from it.
using Monosyne.Graphics;

namespace Monosyne.Sprite
{
    public class SpriteFrameSheet
    {
        public SpriteFrameSheet(Texture2D texture, SpriteFrame[] frames)
        {
            Texture = texture;
            FrameArray = frames;
        }

        public Texture2D Texture { get; }

        public SpriteFrame[] FrameArray { get; }
    }
}
