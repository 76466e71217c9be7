// Stand-in for the engine's Monosyne.Ext.Utils.TextHelpers: sets the text shown by a text object, or by the first
// text object beneath it.
using System.Linq;
using Monosyne.Renderers;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;

namespace Monosyne.Ext.Utils
{
    public static class TextHelpers
    {
        public static void ChangeText(SceneObject sceneObject, string text)
        {
            var textObject = sceneObject as AbstractTextRendererSceneObject ??
                             sceneObject.Descendants().OfType<AbstractTextRendererSceneObject>().FirstOrDefault();
            SetText(textObject?.TextRenderer, text);
        }

        public static void ChangeText(AbstractNode node, string text)
        {
            var textNode = node as AbstractTextRendererNode ?? node.Descendants().OfType<AbstractTextRendererNode>().FirstOrDefault();
            SetText(textNode?.TextRenderer, text);
        }

        /// <summary>Shows the number with comma thousands separators.</summary>
        public static void ChangeText(this AbstractNode node, long value)
        {
            ChangeText(node, value.ToCommaSeparatedString());
        }

        private static void SetText(ITextRenderer renderer, string text)
        {
            if (renderer != null)
            {
                renderer.Text = text;
            }
        }
    }
}
