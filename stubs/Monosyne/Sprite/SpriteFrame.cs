// Stand-in for the engine's Monosyne.Sprite.SpriteFrame: one frame of a sprite sheet, by its size.
namespace Monosyne.Sprite
{
    public class SpriteFrame
    {
        public int Width { get; private set; }

        public int Height { get; private set; }

        /// <summary>A frame that covers a whole texture of the size.</summary>
        public static SpriteFrame Create(int width, int height) => new SpriteFrame {Width = width, Height = height};
    }
}
