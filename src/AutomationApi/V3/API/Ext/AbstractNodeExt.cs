/*
 * Extension methods on scene nodes that answer visibility and touch questions by walking the
 * Parent chain up to the root, and map local rectangles into world space through the node's
 * transform model. IsTouchable builds on the parent walk for blocked events and on IsVisible.
 * GetCornerPoints uses CalculateCornerPointsInWorld when the node has its own size and otherwise
 * recurses into the children.
 */
using System.Linq;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using AutomationApi.API.Ext;

namespace AutomationApi.V3.API.Ext
{
    internal static class AbstractNodeExt
    {
        /// <summary>
        /// Only ancestors are checked, never the node itself. The loop stops at the node whose
        /// Parent is null, so a root node always gets false.
        /// </summary>
        public static bool AreEventsBlockedByParents(this AbstractNode node)
        {
            for (AbstractNode parent = node; parent.Parent != null; parent = parent.Parent)
            {
                if (parent.Parent?.BlockEvents == true)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only ancestors that are WidgetNode count; any other parent is skipped, whatever its
        /// state.
        /// </summary>
        public static bool AreParentsTouchable(this AbstractNode scene)
        {
            for (AbstractNode abstractNode = scene; abstractNode.Parent != null; abstractNode = abstractNode.Parent)
            {
                if (abstractNode.Parent is WidgetNode && ((WidgetNode) abstractNode.Parent).Disabled)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A root node with no parent returns true. Otherwise one hidden ancestor at any depth
        /// makes the result false.
        /// </summary>
        public static bool AreParentsVisible(this AbstractNode scene)
        {
            for (AbstractNode abstractNode = scene; abstractNode.Parent != null; abstractNode = abstractNode.Parent)
            {
                if (!abstractNode.Parent.Visible)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The corners come out in the order (X,Y), (X+W,Y), (X+W,Y+H), (X,Y+H). For example,
        /// (10,20,30,40) yields local points (10,20), (40,20), (40,60), (10,60), each passed
        /// through one transform model computed once.
        /// </summary>
        public static Vector2D[] CalculateCornerPointsInWorld(this AbstractNode scene, RectangleF rectangle)
        {
            var vectorArray = new Vector2D[4];
            var transformModel = scene.CalculateTransformModel();
            vectorArray[0] = transformModel.TransformVector(new Vector2D(rectangle.X, rectangle.Y));
            vectorArray[1] = transformModel.TransformVector(new Vector2D(rectangle.X + rectangle.Width, rectangle.Y));
            vectorArray[2] = transformModel.TransformVector(new Vector2D(rectangle.X + rectangle.Width,
                                                                         rectangle.Y + rectangle.Height));
            vectorArray[3] = transformModel.TransformVector(new Vector2D(rectangle.X, rectangle.Y + rectangle.Height));
            return vectorArray;
        }

        /// <summary>
        /// A rotated or scaled rectangle gives four world corners, and GetRectangleFromPoints
        /// builds the result from them.
        /// </summary>
        public static RectangleF GetBoundingRectInWorld(this AbstractNode node, RectangleF rectangle)
        {
            return node.CalculateCornerPointsInWorld(rectangle).GetRectangleFromPoints();
        }

        /// <summary>
        /// A node with an empty size resolver contributes the corners of all its descendants
        /// instead, four per sized descendant reached. A sized node stops the recursion, so its
        /// children are not added. An unsized leaf yields an empty array.
        /// </summary>
        public static Vector2D[] GetCornerPoints(this AbstractNode node)
        {
            Rectangle sizeResolver = SizeResolverUtils.GetSizeResolver(node);
            if (sizeResolver.IsEmpty())
            {
                return node.Children.SelectMany(GetCornerPoints).ToArray();
            }

            return node.CalculateCornerPointsInWorld(Rectangle.ToRectangleF(sizeResolver));
        }

        /// <summary>
        /// Only a WidgetNode can be touchable. It must be enabled, have a non-empty touch area,
        /// have no event-blocking ancestor, and be visible along with every ancestor.
        /// </summary>
        public static bool IsTouchable(this AbstractNode node)
        {
            var widgetNode = node as WidgetNode;
            return widgetNode != null && !widgetNode.Disabled && !widgetNode.TouchableArea.IsEmpty() &&
                   !node.AreEventsBlockedByParents() &&
                   node.IsVisible();
        }

        public static bool IsVisible(this AbstractNode node)
        {
            return node.Visible && node.AreParentsVisible();
        }
    }
}
