// Stand-in for the engine's Monosyne.Scene.V2.AbstractTextRendererSceneObject: a scene object that shows a text;
// the text is kept, nothing is drawn.
using Monosyne.Renderers;

namespace Monosyne.Scene.V2
{
    public class AbstractTextRendererSceneObject : SceneObject
    {
        public AbstractTextRendererSceneObject(Game game) : base(game)
        {
        }

        public ITextRenderer TextRenderer { get; } = new TextRenderer();
    }
}
