// Stand-in for the engine's Monosyne.Renderers.ITextLineRenderer: one line of text; nothing is drawn.
namespace Monosyne.Renderers
{
    public interface ITextLineRenderer : ITextRenderer
    {
    }
}
