// Stand-in for the engine's Monosyne.Scene.V3.BitmapTextNode: a text in a bitmap font; the text is kept, nothing
// is drawn.
using Monosyne.Content;
using Monosyne.Renderers;

namespace Monosyne.Scene.V3
{
    public class BitmapTextNode : TextRendererNode
    {
        public BitmapTextNode(Game game) : base(game)
        {
        }

        /// <summary>A text node whose font is loaded by the content manager.</summary>
        public BitmapTextNode(Game game, IContentManager contentManager) : base(game)
        {
            ContentManager = contentManager;
        }

        public IContentManager ContentManager { get; }

        public string FontName { get; set; }

        /// <summary>Scales the text down to fit its box; text is not measured here, so its scale stays as it is.</summary>
        public void FixTextScale()
        {
        }

        public void ChangeText(string text)
        {
            TextRenderer.Text = text;
        }
    }
}
