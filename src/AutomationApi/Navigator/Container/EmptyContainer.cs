namespace AutomationApi.Navigator.Container
{
    using System.Collections.Generic;
    using Container.CustomAttributes;
    using Mapping;
    using Monosyne;
    using Monosyne.Components;
    using Monosyne.Graphics.States;

    /// <summary>Node type for marking elements without own state (e.g. UiTextNode inherits its states from UiElement,
    /// so logicaly UiTextNode is empty, because we can access UiElement's state, but has no access to UiTextNode state).</summary>
    /// 
    /// <remarks>This class is subsidiary and should be used if there is no need in another node type.</remarks>
    internal class EmptyContainer : GameComponentContainerBase<GameComponent>
    {
        public EmptyContainer(GameComponent source, IContainerFactory factory, ISceneTypeNameMapping typeNameMapping,
            IGameComponentContainer parent, ICustomAttributeProvider customAttributeProvider)
            : base(source, factory, typeNameMapping, parent, customAttributeProvider)
        {
        }

        public EmptyContainer(GameComponentContainerBase<GameComponent> other) : base(other)
        {
        }

        /// <inheritdoc />
        ///
        /// <summary>Empty class can not have a Rasterizer context, because it doesn't have a GraphiscObject</summary>
        ///
        /// <value>Returns null.</value>

        public override RasterizerContext RasterizerContext => null;

        /// <inheritdoc />
        ///
        /// <summary>Method does nothing as there is no <see cref="Monosyne.UI.UiGraphicsObject" />
        ///     with states to subscribe to.</summary>

        protected override void SubdcribeToCollection()
        {
        }

        /// <inheritdoc />
        ///
        /// <summary>Method does nothing as there is no <see cref="Monosyne.UI.UiGraphicsObject" />
        ///     with states to unsubscribe from.</summary>

        protected override void UnsubdcribeFromCollection()
        {
        }

        /// <inheritdoc />
        ///
        /// <summary>Method does nothing as there is no <see cref="Monosyne.UI.UiGraphicsObject"/> 
        /// with defined caluclate methods. </summary>

        public override Vector2D CalculateLocalToWorld(Vector2D point)
        {
            // Points pass through unchanged, so local and world coordinates coincide for this
            // node.
            return point;
        }

        public override Vector2D[] CalculateCornerPointsInWorld(RectangleF rect)
        {
            return new Vector2D[0];
        }

        /// <inheritdoc />
        ///
        /// <summary>Gets the bounding rectangle in world.</summary>
        ///
        /// <param name="rectangle">The rectangle.</param>
        ///
        /// <returns>The bounding rectangle in world. Coordinate transformation process is not available, because
        /// there is no graphich object (no graphich state and no possibility to call caluclate methods).</returns>

        public override RectangleF GetBoundingRectInWorld(RectangleF rectangle)
        {
            // The input rectangle is ignored; the result is always empty.
            return RectangleF.Empty;
        }

        /// <summary>Gets the corner points.</summary>
        /// 
        /// <returns> Empty rectangle. There are no coordinates without graphich.</returns>
        public override RectangleF GetCornerPoints()
        {
            return RectangleF.Empty;
        }

        /// <summary>Query if this object is visible.</summary>
        /// 
        /// <returns> Always false, because always no graphich and no coordinates.</returns>
        public override bool IsVisible()
        {
            // Never visible, whatever the wrapped component's own state.
            return false;
        }

        /// <summary>Gets the projection state.</summary>
        /// 
        /// <returns> Null</returns>
        public override ProjectionState GetProjectionState()
        {
            // Callers must handle a null projection state.
            return null;
        }

        /// <summary>Gets a list of children</summary>
        /// 
        /// <returns> Empty list.</returns>
        public override IReadOnlyList<IGameComponentContainer> GetChildren()
        {
            // A new empty array on every call; the component's own children are never wrapped, so
            // XPath cannot descend below this node.
            return new IGameComponentContainer[0];
        }
    }
}
