/*
 * Disposable wrapper over a scene object, used by the navigator and the API extensions for tree
 * walks, id search, world geometry, visibility, attribute access and projection lookup.
 */
using System;
using System.Collections.Generic;
using Monosyne;
using Monosyne.Graphics.States;

namespace AutomationApi.Navigator.Container
{
    interface IGameComponentContainer : IDisposable
    {
        object Source { get; }

        IGameComponentContainer FindById(string id);

        IReadOnlyList<IGameComponentContainer> GetChildren();

        IGameComponentContainer GetParent();

        /// <summary>
        /// GameContainer returns null and the base class defers to its parent;
        /// CalculateLocalToWorld treats a result equal to the node itself the same as null.
        /// </summary>
        IGameComponentContainer GetMigrationParentIfExist();

        bool IsMigrationNode { get; }

        Vector2D CalculateLocalToWorld(Vector2D point);

        Vector2D[] CalculateCornerPointsInWorld(RectangleF rect);

        RectangleF GetBoundingRectInWorld(RectangleF rectangle);

        RectangleF GetCornerPoints();

        ICollection<string> GetAttributes();

        Rectangle TouchableArea { get; }

        string GetAttributeValue(string atrName);

        RasterizerContext RasterizerContext { get; }

        string GetName();

        bool IsVisible();

        ProjectionState GetProjectionState();
    }
}
