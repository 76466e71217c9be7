/*
 * Extension helpers that decide whether a scene object counts as visible or touchable, and that
 * map its local rectangles into world space. The parent checks climb the Parent chain up to the
 * root, so a flag set on any ancestor affects every descendant. IsTouchable combines the object's
 * own flags with IsVisible, which in turn relies on AreParentsVisible. GetCornerPoints and
 * GetBoundingRectInWorld both build on CalculateCornerPointsInWorld, which transforms rectangle
 * corners with the object's own transform model.
 */
using System.Linq;
using AutomationApi.API.Ext;
using Monosyne;
using Monosyne.Scene.V2;

namespace AutomationApi.V2.API.Ext
{
    internal static class SceneObjectExt
    {
        /// <summary>
        /// Returns true as soon as any ancestor has BlockEvents set. The object's own flag is not
        /// checked here, and an object with no parent returns false.
        /// </summary>
        public static bool AreEventsBlockedByParents(this SceneObject scene)
        {
            for (var currentScene = scene; currentScene.Parent != null; currentScene = currentScene.Parent)
            {
                var parent = currentScene.Parent;
                if (parent != null && parent.BlockEvents)
                    return true;
            }


            return false;
        }

        /// <summary>
        /// Returns false if any ancestor is not touchable. The object itself is not examined, so an
        /// object with no parent yields true.
        /// </summary>
        public static bool AreParentsTouchable(this SceneObject scene)
        {
            for (var currentScene = scene; currentScene.Parent != null; currentScene = currentScene.Parent)
            {
                var parent = currentScene.Parent;

                if (parent != null && !parent.IsTouchable) return false;
            }

            return true;
        }

        /// <summary>
        /// Walks the same chain as the checks above, but on Visible. The object's own Visible flag
        /// is left to IsVisible.
        /// </summary>
        public static bool AreParentsVisible(this SceneObject scene)
        {
            for (var currentScene = scene; currentScene.Parent != null; currentScene = currentScene.Parent)
            {
                if (!currentScene.Parent.Visible) return false;
            }

            return true;
        }

        /// <summary>
        /// Corners are produced in the order (X,Y), (X+W,Y), (X+W,Y+H), (X,Y+H). For example, X=10,
        /// Y=20, W=30, H=5 gives local points (10,20), (40,20), (40,25), (10,25), and each is then
        /// transformed.
        /// </summary>
        public static Vector2D[] CalculateCornerPointsInWorld(this SceneObject scene, RectangleF rectangle)
        {
            Vector2D[] cornerPointsInWorld = new Vector2D[4];
            var transformModel = scene.CalculateTransformModel();

            cornerPointsInWorld[0] = transformModel.TransformVector(new Vector2D(rectangle.X, rectangle.Y));
            cornerPointsInWorld[1] =
                transformModel.TransformVector(new Vector2D(rectangle.X + rectangle.Width, rectangle.Y));
            cornerPointsInWorld[2] = transformModel.TransformVector(new Vector2D(rectangle.X + rectangle.Width,
                rectangle.Y + rectangle.Height));
            cornerPointsInWorld[3] =
                transformModel.TransformVector(new Vector2D(rectangle.X, rectangle.Y + rectangle.Height));

            return cornerPointsInWorld;
        }

        public static RectangleF GetBoundingRectInWorld(this SceneObject scene, RectangleF rectangle)
        {
            // Reduces the four world corners to a single rectangle through GetRectangleFromPoints.
            return scene.CalculateCornerPointsInWorld(rectangle).GetRectangleFromPoints();
        }

        public static Vector2D[] GetCornerPoints(this SceneObject scene)
        {
            // When the resolved size is empty, the object has no corners of its own, and the
            // recursion gathers the corners of every child instead. A childless object with an
            // empty size therefore yields an empty array.
            var touchableArea = SizeResolverUtils.GetSizeResolver(scene);

            if (touchableArea.IsEmpty())
            {
                return scene.Children.SelectMany(GetCornerPoints).ToArray();
            }
            else
            {
                return scene.CalculateCornerPointsInWorld(Rectangle.ToRectangleF(touchableArea));
            }
        }

        public static bool IsTouchable(this SceneObject scene)
        {
            // All conditions must hold: the own touch flag, a non-empty TouchableArea, no event
            // blocking on the object or any ancestor, and visibility through the whole parent
            // chain.
            return scene.IsTouchable && !scene.TouchableArea.IsEmpty() && !scene.BlockEvents
                   && !scene.AreEventsBlockedByParents() && scene.IsVisible();
        }

        public static bool IsVisible(this SceneObject scene)
        {
            return scene.Visible && scene.AreParentsVisible();
        }
    }
}
