// Stand-in for the engine's node size helper (Monosyne.Ext): the size a node covers with everything shown under it.
using Monosyne.Scene.V3;

namespace Monosyne.Ext
{
    public static class NodeSizeExtensions
    {
        /// <summary>
        /// The size of the box around the node's own bounds and those of its visible descendants, each put where
        /// its position places it under the node.
        /// </summary>
        public static Size GetNodeFullSize(this AbstractNode node)
        {
            float left = node.BoundingRect.Left, top = node.BoundingRect.Top;
            float right = node.BoundingRect.Right, bottom = node.BoundingRect.Bottom;
            foreach (var child in node.Children)
                Extend(child, Vector2D.Zero, ref left, ref top, ref right, ref bottom);
            return new Size((int) (right - left), (int) (bottom - top));
        }

        private static void Extend(AbstractNode node, Vector2D parentOffset, ref float left, ref float top, ref float right, ref float bottom)
        {
            if (!node.Visible) return;
            var offset = parentOffset + node.TransformModel.Position;
            var rect = node.BoundingRect;
            if (!rect.IsEmpty())
            {
                left = System.Math.Min(left, offset.X + rect.Left);
                top = System.Math.Min(top, offset.Y + rect.Top);
                right = System.Math.Max(right, offset.X + rect.Right);
                bottom = System.Math.Max(bottom, offset.Y + rect.Bottom);
            }
            foreach (var child in node.Children)
                Extend(child, offset, ref left, ref top, ref right, ref bottom);
        }
    }
}
