// Stand-in for the engine's Monosyne.Scene.V2.BitmapTextSceneObject: a text in a bitmap font; the text is kept,
// nothing is drawn.
using Monosyne.Renderers;

namespace Monosyne.Scene.V2
{
    public class BitmapTextSceneObject : AbstractTextRendererSceneObject
    {
        public BitmapTextSceneObject(Game game) : base(game)
        {
        }

        public ITextLineRenderer TextLineRenderer => TextRenderer.TextLineRenderer;
    }
}
