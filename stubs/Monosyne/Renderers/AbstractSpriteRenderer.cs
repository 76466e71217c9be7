// Stand-in for the engine's Monosyne.Renderers.AbstractSpriteRenderer: what a sprite is drawn with; it keeps the
// size the sprite is drawn at (a field, so that its width and height can be set one by one); nothing is drawn.
namespace Monosyne.Renderers
{
    public abstract class AbstractSpriteRenderer
    {
        public Size Size;
    }
}
