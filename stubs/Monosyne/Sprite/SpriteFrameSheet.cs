// Stand-in for the engine's Monosyne.Sprite.SpriteFrameSheet: a texture and the frames cut from it;
// its holders count themselves in and out, and the texture goes with the last of them.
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

        private int _references;

        /// <summary>The texture; let go once the last reference is released.</summary>
        public Texture2D Texture { get; private set; }

        public SpriteFrame[] FrameArray { get; }

        /// <summary>One more holder keeps the sheet.</summary>
        public void AddReference() => _references++;

        /// <summary>A holder lets the sheet go; the last one to do so lets its texture go.</summary>
        public void Release()
        {
            if (_references > 0 && --_references == 0) Texture = null;
        }
    }
}
