/*
 * Container for scene-graph objects. Geometry queries are delegated to the SceneObjectExt
 * extensions on the source. Child containers are built through the factory on the first
 * GetChildren call, and the list is then kept in sync with the source's ComponentAdded and
 * ComponentRemoved events. No handlers are attached before that first call;
 * UnsubdcribeFromCollection detaches them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutomationApi.API.Ext;
using AutomationApi.Navigator.Container;
using AutomationApi.Navigator.Container.CustomAttributes;
using AutomationApi.Navigator.Mapping;
using AutomationApi.V2.API.Ext;
using Linq.Extras;
using Monosyne;
using Monosyne.Events;
using Monosyne.Graphics.States;
using Monosyne.Scene.V2;

namespace AutomationApi.V2.Navigator.Container
{

    /// <summary>
    /// Non-generic form of the container, created by ContainerFactoryV2 for every scene object.
    /// </summary>
    internal class SceneObjectContainer : SceneV2Container<SceneObject>
    {
        public SceneObjectContainer(SceneObject source, IContainerFactory factory, ISceneTypeNameMapping typeNameMapping, IGameComponentContainer parent, ICustomAttributeProvider customAttributeProvider) : base(source, factory, typeNameMapping, parent, customAttributeProvider)
        {
        }

        public SceneObjectContainer(SceneV2Container<SceneObject> other) : base(other)
        {
        }
    }

    internal class SceneV2Container<T> : GameComponentContainerBase<T>
        where T : SceneObject
    {
        public SceneV2Container(T source, IContainerFactory factory, ISceneTypeNameMapping typeNameMapping, IGameComponentContainer parent, ICustomAttributeProvider customAttributeProvider)
            : base(source, factory, typeNameMapping, parent, customAttributeProvider)
        {
        }

        public SceneV2Container(SceneV2Container<T> other)
            : base(other)
        {
        }

        public override Monosyne.Rectangle TouchableArea => _source.TouchableArea;
        public override RasterizerContext RasterizerContext
        {
            get
            {
                var so = _source as SceneObject;

                // Returns the rasterizer context only when its state enables the viewport.
                // Otherwise, including when the source or its context is null, it returns null.
                return so?.RenderStates.RasterizerContext?.State.Description.ViewPortEnable == true ? so.RenderStates.RasterizerContext : null;

            }
        }
        public override Vector2D CalculateLocalToWorld(Vector2D point)
        {
            return
                _source.CalculateLocalToWorld(point);
        }

        public override Vector2D[] CalculateCornerPointsInWorld(RectangleF rect)
        {
            return _source.CalculateCornerPointsInWorld(rect);
        }

        public override RectangleF GetBoundingRectInWorld(RectangleF rectangle)
        {
            return _source.GetBoundingRectInWorld(rectangle);
        }

        public override RectangleF GetCornerPoints()
        {
            // Collapses the corner points into one rectangle. For objects with an empty resolved
            // size, this covers the children's corners.
            return _source.GetCornerPoints().GetRectangleFromPoints();
        }

        public override bool IsVisible()
        {
            // Uses only the object's own flag. Unlike the IsVisible extension, parents are not
            // considered.
            return _source.Visible;

        }

        public override ProjectionState GetProjectionState()
        {
            return _source?.RenderStates?.ProjectionState;
        }

        public override IReadOnlyList<IGameComponentContainer> GetChildren()
        {
            if (Children == null)
            {


                // The list is assigned before subscribing, so the event handlers always have a
                // list to modify.
                Children = _source.Children.Select(child => Factory.CreateGameComponentContainer(child, this)).ToList(_source.Children.Count);


                // The Children == null guard means the subscription happens only once per
                // container.
                SubdcribeToCollection();
            }

            return Children;
        }

        protected override void SubdcribeToCollection()
        {
            _source.ComponentAdded += OnComponentAdded;
            _source.ComponentRemoved += OnComponentRemoved;
        }

        protected override void UnsubdcribeFromCollection()
        {
            _source.ComponentAdded -= OnComponentAdded;
            _source.ComponentRemoved -= OnComponentRemoved;
        }

        private void OnComponentRemoved(SceneObject scene, Monosyne.Components.ComponentRemoveMode mode)
        {
            int index = 0;
            // Linear search comparing each child's Source with the removed scene by reference.
            while (Children[index].Source != scene)
            {
                index++;
            }

            IGameComponentContainer child = Children[index];
            // The child is removed from the list before it is disposed, so the list never holds a
            // disposed container.
            Children.RemoveAt(index);

            child.Dispose();
        }

        private void OnComponentAdded(SceneObject scene)
        {
            // New child containers are appended at the end, whatever their position in the
            // source's children.
            Children.Add(Factory.CreateGameComponentContainer(scene, this));
        }

        private IGameComponentContainer ConvertToContainer(SceneObject child)
        {
            return Factory.CreateGameComponentContainer(child, this);
        }
    }
}
