// Stand-in for the engine's Monosyne.Ext.Layouts.V3.LinearLayout: a container that, on Layout, sets its children
// one after another from its origin, down (Vertical) or to the right (Horizontal), each by its bounding size.
using Monosyne.Scene.V3;

namespace Monosyne.Ext.Layouts.V3
{
    public class LinearLayout : ContainerNode
    {
        public enum Direction
        {
            Horizontal,
            Vertical
        }

        public LinearLayout(Game game, Direction direction) : base(game)
        {
            LayoutDirection = direction;
        }

        public Direction LayoutDirection { get; }

        public void Layout()
        {
            var offset = 0f;
            foreach (var child in Children)
            {
                if (LayoutDirection == Direction.Vertical)
                {
                    child.TransformModel.Position = new Vector2D(0, offset);
                    offset += child.BoundingRect.Height;
                }
                else
                {
                    child.TransformModel.Position = new Vector2D(offset, 0);
                    offset += child.BoundingRect.Width;
                }
            }
        }
    }
}
