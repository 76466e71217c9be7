// Stand-in for the engine's Monosyne.Renderers.AbstractSpriteRenderer: what a sprite is drawn with; it keeps the
// frame sheet, the frame shown and the size the sprite is drawn at (a field, so that its width and height can be set one by one); nothing is drawn.
using Monosyne.Sprite;

namespace Monosyne.Renderers
{
    public abstract class AbstractSpriteRenderer
    {
        public Size Size;

        /// <summary>The sheet the sprite's frames come from.</summary>
        public SpriteFrameSheet SpriteFrameSheet { get; set; }

        /// <summary>The index of the frame shown.</summary>
        public int Frame { get; set; }
    }
}
