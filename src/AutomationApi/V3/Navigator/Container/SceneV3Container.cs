/*
 * Wraps a scene node as a navigable container. Geometry queries delegate to the AbstractNodeExt
 * helpers on the wrapped node. Child containers are created lazily on the first GetChildren call.
 * After that, a ContainerNode source's add and remove events keep the list in step with the node's
 * children. Render-state nodes also expose their projection and, when the viewport is enabled,
 * their rasterizer context.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using AutomationApi.V3.API.Ext;
using Linq.Extras;
using Monosyne;
using Monosyne.Components;
using Monosyne.Graphics.States;
using Monosyne.Scene.V3;
using AutomationApi.API.Ext;
using AutomationApi.Navigator.Container;
using AutomationApi.Navigator.Container.CustomAttributes;
using AutomationApi.Navigator.Mapping;

namespace AutomationApi.V3.Navigator.Container
{
    internal class SceneV3Container<T> : GameComponentContainerBase<T> where T : AbstractNode
    {
        public SceneV3Container(T source, IContainerFactory factory,
            ISceneTypeNameMapping typeNameMapping, IGameComponentContainer parent,
            ICustomAttributeProvider customAttributeProvider)
            : base(source, factory, typeNameMapping, parent, customAttributeProvider)
        {
        }

        public SceneV3Container(SceneV3Container<T> other)
            : base(other)
        {
        }

        /// <summary>
        /// Returns a context only when the node carries render states whose rasterizer has viewport
        /// enabled; otherwise null.
        /// </summary>
        public override RasterizerContext RasterizerContext
        {
            get
            {
                var node = _source as RenderStatesNode;
                return node != null && 
                       node.RenderStates.RasterizerContext != null && 
                       node.RenderStates.RasterizerContext.State.Description.ViewPortEnable 
                        ? node.RenderStates.RasterizerContext 
                        : null;
            }
        }

        public override Vector2D CalculateLocalToWorld(Vector2D point)
        {
           return _source.CalculateLocalToWorld(point);
        }

        public override Vector2D[] CalculateCornerPointsInWorld(RectangleF rect)
        {
            return _source.CalculateCornerPointsInWorld(rect);
        }

        public override RectangleF GetBoundingRectInWorld(RectangleF rectangle)
        {
            return _source.GetBoundingRectInWorld(rectangle);
        }

        /// <summary>
        /// The rectangle spans the world corners of the node, or of its sized descendants when the
        /// node has no size of its own.
        /// </summary>
        public override RectangleF GetCornerPoints()
        {
            return _source.GetCornerPoints().GetRectangleFromPoints();
        }

        /// <summary>
        /// Checks only the node's own flag, not its ancestors or its position on screen.
        /// </summary>
        public override bool IsVisible()
        {
            return _source.Visible;
        }

        public override ProjectionState GetProjectionState()
        {
            return (_source as RenderStatesNode)?.RenderStates?.ProjectionState;
        }

        /// <summary>
        /// The list is built once and then reused. Event handlers are attached only after it
        /// exists, so the handlers can rely on Children being non-null.
        /// </summary>
        public override IReadOnlyList<IGameComponentContainer> GetChildren()
        {
            if (Children != null) return Children;
            // Each child's container gets this container as its parent, and the list is pre-sized
            // to the node's child count.
            Children = _source.Children
                .Select(child => Factory.CreateGameComponentContainer(child, this)).ToList(_source.Children.Count);
            SubdcribeToCollection();
            return Children;
        }

        protected override void SubdcribeToCollection()
        {
            var container = _source as ContainerNode;
            if (container != null)
            {
                container.ComponentAdded += OnComponentAdded;
                container.ComponentRemoved += OnComponentRemoved;
            }
        }

        protected override void UnsubdcribeFromCollection()
        {
            var container = _source as ContainerNode;
            if (container != null)
            {
                container.ComponentAdded -= OnComponentAdded;
                container.ComponentRemoved -= OnComponentRemoved;
            }
        }

        /// <summary>
        /// Finds the first child container whose Source is the removed node, drops it from
        /// Children, and disposes it.
        /// </summary>
        private void OnComponentRemoved(AbstractNode node, ComponentRemoveMode mode)
        {
            var i = 0;
            for (; Children[i].Source != node; i++) ;
            IGameComponentContainer value = Children[i];
            Children.RemoveAt(i);
            value.Dispose();
        }

        /// <summary>
        /// The new container is appended at the end of Children, whatever the node's position among
        /// its siblings.
        /// </summary>
        private void OnComponentAdded(AbstractNode node)
        {
            Children.Add(Factory.CreateGameComponentContainer(node, this));
        }
    }
}
