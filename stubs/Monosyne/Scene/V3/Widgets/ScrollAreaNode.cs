// Stand-in for the engine's Monosyne.Scene.V3.Widgets.ScrollAreaNode: an area whose content scrolls; the content
// is a child, ContentOffset the scroll.
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Widgets
{
    public class ScrollAreaNode : WidgetNode
    {
        public ScrollAreaNode(Game game) : base(game)
        {
        }

        public Size ContentSize { get; set; }

        public Vector2D ContentOffset { get; set; }

        public void AddContent(AbstractNode content)
        {
            Add(content);
        }

        public void RemoveContent(AbstractNode content)
        {
            Remove(content);
        }

        public void ScrollTo(Vector2D offset)
        {
            ContentOffset = offset;
        }
    }
}
