/*
 * Extension helpers that turn scene containers into screen geometry and edits: world bounding
 * rectangles, on-screen visibility, the projection rectangle used as a coordinate system, XPath
 * selection, and writes to the Text and Visible properties. The geometry methods walk the parent
 * chain. CalculateLocalToWorld climbs through migration parents, IsVisibleOnScreen recurses to the
 * root, and GetCoordinateSystem and TranslatePointToScreen climb until a projection state or
 * rasterizer context turns up. TranslatePointToScreen maps a point from the rectangle
 * GetCoordinateSystem returns into viewport pixels.
 */
using System.Collections.Generic;
using System.Linq;
using AutomationApi.Navigator;
using AutomationApi.Navigator.Container;
using AutomationApi.XPath;
using Monosyne;
using Monosyne.Components;
using Monosyne.Graphics;
using Monosyne.Graphics.States;

namespace AutomationApi.API.Ext
{
    static class GameComponentContainerExt
    {
        /// <summary>
        /// Takes the world corner points of rect and their axis-aligned bounding box. If a
        /// migration parent other than this container exists, the box is mapped again through that
        /// parent. The recursion stops when GetMigrationParentIfExist yields null or the container
        /// itself; without the self check, a node that returns itself would recurse forever.
        /// </summary>
        public static Rectangle CalculateLocalToWorld(this IGameComponentContainer container, Rectangle rect)
        {
            var points = container.CalculateCornerPointsInWorld(Rectangle.ToRectangleF(rect));

            var migrationParent = container.GetMigrationParentIfExist();
            if (migrationParent != null && migrationParent != container)
                return migrationParent.CalculateLocalToWorld(RectangleF.ToRectangle(Vector2DExt.GetRectangleFromPoints(points)));

            return RectangleF.ToRectangle(Vector2DExt.GetRectangleFromPoints(points));
        }

        /// <summary>
        /// True only when the container and its ancestors are visible and its rectangle intersects
        /// coordinateSystem at this level and at every level above. An empty corner rectangle is
        /// replaced by innerChildrenRect, the rectangle a child passed up, so a parent without
        /// bounds is tested with its child's area. Example: coordinateSystem (0,0,100,100) and
        /// corner points (150,0,10,10) do not intersect, giving false whatever the parents are.
        /// </summary>
        public static bool IsVisibleOnScreen(this IGameComponentContainer container, RectangleF coordinateSystem, RectangleF innerChildrenRect = new RectangleF())
        {
            if (!container.IsVisible())
                return false;

            // The loop stops at a migration node without testing it; the recursive call on the
            // parent reaches that node later.
            for (var parent = container; parent != null && !parent.IsMigrationNode; parent = parent.GetParent())
            {
                if (!parent.IsVisible())
                    return false;
            }

            var rect = container.GetCornerPoints();

            if (rect.IsEmpty())
                rect = innerChildrenRect;

            if (container.GetParent() != null)
            {
                // The corner points are in the world already.
                var worldRect = rect;

                if (RectangleF.Intersects(ref coordinateSystem, ref worldRect))
                    return container.GetParent().IsVisibleOnScreen(coordinateSystem, rect);
                return false;
            }
            return RectangleF.Intersects(ref coordinateSystem, ref rect);
        }

        /// <summary>
        /// Climbs to the first node with a projection state and returns its planes rectangle; if no
        /// node up to the root has one, it returns an empty rectangle.
        /// </summary>
        public static RectangleF GetCoordinateSystem(this IGameComponentContainer container)
        {
            var parent = container;
            var projection = parent.GetProjectionState();

            while (projection == null && parent.GetParent() != null)
            {
                parent = parent.GetParent();
                projection = parent.GetProjectionState();
            }

            return projection != null ? projection.Description.Planes : new RectangleF();
        }

        public static List<IGameComponentContainer> SelectByXPath(this IGameComponentContainer container, string xpath)
        {
            var xNodeList = new XPathNodeList(new MonosyneNavigator(container).Select(xpath));
            return xNodeList.GetList();
        }

        /// <summary>
        /// Writes through the component's reflected property map; throws ArgumentException when the
        /// source is not an IReflectComponent or has no Text property.
        /// </summary>
        public static void SetNewTextValue(this IGameComponentContainer container, string text)
        {
            var textPropertyName = "Text";
            var sceneComponent = container.Source as IReflectComponent;
            if (sceneComponent != null && sceneComponent.GetPropertyMap().ContainsProperty(textPropertyName))
            {
                sceneComponent.GetPropertyMap().GetPropertyHolder<string>(textPropertyName).Set(sceneComponent, text);
                return;
            }

            throw new System.ArgumentException($"SetNewTextValue not supported for {container.Source.GetType().Name}");
        }

        /// <summary>
        /// Same pattern as SetNewTextValue for the bool Visible property; returns the value
        /// written.
        /// </summary>
        public static bool SetNewVisibleValue(this IGameComponentContainer container, bool visible)
        {
            var visiblePropertyName = "Visible";
            var sceneComponent = container.Source as IReflectComponent;
            if (sceneComponent != null && sceneComponent.GetPropertyMap().ContainsProperty(visiblePropertyName))
            {
                sceneComponent.GetPropertyMap().GetPropertyHolder<bool>(visiblePropertyName).Set(sceneComponent, visible);
                return visible;
            }

            throw new System.ArgumentException($"SetNewVisibleValue not supported for {container.Source.GetType().Name}");
        }

        /// <summary>
        /// Climbs to the nearest container with a rasterizer context, falling back to the device's
        /// immediate context, and then to the full display mode if that viewport is empty. The
        /// point is shifted by the coordinate system origin, scaled by viewport size over
        /// coordinate size, and offset by the viewport corner. Example: system (50,0,200,100),
        /// viewport 400x200 at left 10, top 0, and point (100,40) become (50,40), then (100,80),
        /// then (110,80).
        /// </summary>
        public static Point TranslatePointToScreen(this IGameComponentContainer container, Point point, RectangleF coordinateSystem)
        {
            while (container.RasterizerContext == null && container.GetParent() != null)
            {
                container = container.GetParent();
            }

            var viewPort = container.RasterizerContext != null ? container.RasterizerContext.ViewPort : container.GetDefaultRasterizerContext().ViewPort;

            if (viewPort.Equals(ViewPort.Empty))
            {
                viewPort = container.GetGameViewViewPort();
            }

            // Each step truncates to int, so fractions are dropped before scaling.
            point.X = (int) (point.X - coordinateSystem.X);
            point.Y = (int) (point.Y - coordinateSystem.Y);

            point.X = (int) ((float)point.X/(float)coordinateSystem.Width*viewPort.Width);
            point.Y = (int) ((float)point.Y/(float)coordinateSystem.Height*viewPort.Height);

            point.X += viewPort.Left;
            point.Y += viewPort.Top;

            return point;
        }

        /// <summary>
        /// Reads the rasterizer context of the graphics device's immediate context of the source's
        /// game, for a GameComponent or Game source; any other source, or a null context, throws.
        /// </summary>
        private static RasterizerContext GetDefaultRasterizerContext(this IGameComponentContainer container)
        {
            if (container.Source is GameComponent && ((Monosyne.Graphics.IDeviceContext)((GameComponent)container.Source).Game.Platform.GraphicsDevice.ImmediateContext).RasterizerContext != null)
                return ((Monosyne.Graphics.IDeviceContext)((GameComponent)container.Source).Game.Platform.GraphicsDevice.ImmediateContext).RasterizerContext;
            if (container.Source is Game && ((Monosyne.Graphics.IDeviceContext)((Game)container.Source).Platform.GraphicsDevice.ImmediateContext).RasterizerContext != null)
                return ((Monosyne.Graphics.IDeviceContext)((Game)container.Source).Platform.GraphicsDevice.ImmediateContext).RasterizerContext;
            throw new System.ArgumentException($"Could not get default rasteriser context for {container.Source.GetType().FullName}");
        }

        /// <summary>
        /// Builds a viewport at the origin, sized to the game view's current display mode; throws
        /// when the source is neither a Game nor a GameComponent.
        /// </summary>
        private static ViewPort GetGameViewViewPort(this IGameComponentContainer container)
        {
            var game = container.Source as Game ?? (container.Source as GameComponent)?.Game;
            if (game == null)
            {
                throw new System.ArgumentException($"Could not get default rasteriser context for {container.Source.GetType().FullName}");
            }

            var displayMode = game.Platform.GameView.CurrentDisplayMode;
            return new ViewPort(0, 0, displayMode.Width, displayMode.Height);
        }
    }
}
