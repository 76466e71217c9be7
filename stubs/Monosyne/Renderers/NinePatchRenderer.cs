// Stand-in for the engine's Monosyne.Renderers.NinePatchRenderer: draws an image stretched by its nine patches to
// its size; nothing is drawn.
namespace Monosyne.Renderers
{
    public class NinePatchRenderer : AbstractSpriteRenderer
    {
    }
}
