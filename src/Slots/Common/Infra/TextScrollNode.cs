using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace Slots.Common.Infra
{
    /// <summary>
    /// One row of a scroll reel: a control from a scene that shows the text of the item it stands on.
    /// </summary>
    public abstract class TextScrollNode : UiControl
    {
        protected TextScrollNode(ContainerNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// The item's text, written into the row's scene.
        /// </summary>
        public abstract string Text { set; }
    }
}
