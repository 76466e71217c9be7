// Stand-in for the engine's sprite renderer: draws one frame of a sprite; nothing is drawn.
namespace Monosyne.Renderers
{
    public class SpriteRenderer : AbstractSpriteRenderer
    {
    }
}
