/*
 * Root container wrapping the Game itself. It has no parent or migration parent, always reports
 * visible, has empty bounds and an identity point transform, and takes its projection and
 * rasterizer context from the game's renderer and graphics device. Children are wrapped on first
 * request, with EmptyContainer results dropped, and the list is then kept in step with the game
 * through its ComponentAdded and ComponentRemoved events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HttpServer.Response;
using Linq.Extras;
using AutomationApi.Navigator.Container.CustomAttributes;
using AutomationApi.Navigator.Mapping;
using Monosyne;
using Monosyne.Components;
using Monosyne.Graphics;
using Monosyne.Graphics.States;
using Monosyne.Platform;

namespace AutomationApi.Navigator.Container
{
    internal class GameContainer : ContainerBase, IGameComponentContainer
    {
        private readonly Game _source;

        public GameContainer(Game source, IContainerFactory factory, ISceneTypeNameMapping typeNameMapping) : base(factory, typeNameMapping)
        {
            _source = source;
        }

        public GameContainer(GameContainer other) : base(other)
        {
            _source = other._source;
        }

        public IGameComponentContainer FindById(string id)
        {
            // Returns the first non-null match in child order; the game itself never matches.
            return GetChildren().Select(c => c.FindById(id)).FirstOrDefault(c => c != null);
        }

        public IGameComponentContainer GetMigrationParentIfExist()
        {
            return null;
        }

        public bool IsMigrationNode => false;

        public Vector2D CalculateLocalToWorld(Vector2D point)
        {
            return point;
        }

        public Vector2D[] CalculateCornerPointsInWorld(RectangleF rect)
        {
            throw new NotImplementedException();
        }

        public RectangleF GetBoundingRectInWorld(RectangleF rectangle)
        {
            return RectangleF.Empty;
        }

        /// <summary>
        /// Empty, so IsVisibleOnScreen at the root falls back to the rectangle its child passed up.
        /// </summary>
        public RectangleF GetCornerPoints()
        {
            return RectangleF.Empty;
        }

        public ICollection<string> GetAttributes()
        {
            return new List<string>();
        }

        public Rectangle TouchableArea => Rectangle.Empty;

        /// <summary>
        /// Null when the game is null or its immediate context has no rasterizer context; upward
        /// walks stop here either way, since this node has no parent.
        /// </summary>
        public RasterizerContext RasterizerContext
        {
            get
            {
                var game = _source;
                if (game != null && ((IDeviceContext)game.Platform.GraphicsDevice.ImmediateContext).RasterizerContext != null)
                    return ((IDeviceContext)game.Platform.GraphicsDevice.ImmediateContext).RasterizerContext;
                return null;
            }
        }

        public string GetAttributeValue(string atrName)
        {
            throw new NotImplementedException("Game class attributes are not implemented.");
        }

        public bool IsVisible()
        {
            return true;
        }

        /// <summary>
        /// As the root, this is the last projection state GetCoordinateSystem's upward walk can
        /// find.
        /// </summary>
        public ProjectionState GetProjectionState()
        {
            return _source.RenderSupport.DefaultProjectionState;
        }
        
        /// <summary>
        /// Built once: after the first call Children is non-null, and the event handlers keep it
        /// current from then on.
        /// </summary>
        public IReadOnlyList<IGameComponentContainer> GetChildren()
        {
            if (Children == null)
            {
                Children = _source.Children.Select(child => Factory.CreateGameComponentContainer(child, this)).Where(c => !(c is EmptyContainer)).ToList(_source.Children.Count);
                SubdcribeToCollection();
            }
            return Children;
        }

        public IGameComponentContainer GetParent()
        {
            return null;
        }

        public override object Source => _source;

        public Rectangle CalculateLocalToWorld(Rectangle rect)
        {
            throw new NotImplementedException();
        }

        #region Collection Helpers

        /// <summary>
        /// Runs only after Children is assigned, so the handlers below can rely on a non-null list.
        /// </summary>
        protected override void SubdcribeToCollection()
        {
            var sourceCollection = _source;
            if (sourceCollection != null)
            {
                sourceCollection.ComponentAdded += OnComponentAdded;
                sourceCollection.ComponentRemoved += OnComponentRemoved;
            }
        }

        protected override void UnsubdcribeFromCollection()
        {
            var sourceCollection = _source;
            if (sourceCollection != null)
            {
                sourceCollection.ComponentAdded -= OnComponentAdded;
                sourceCollection.ComponentRemoved -= OnComponentRemoved;
                
            }
        }

        /// <summary>
        /// Finds the child wrapping the removed component by reference, removes it from the list
        /// and disposes it. A component with no wrapper, such as one mapped to EmptyContainer, is
        /// ignored. The removal mode is not consulted.
        /// </summary>
        private void OnComponentRemoved(GameComponent component, ComponentRemoveMode mode)
        {
            if (this.Children.Count == 0) return;
            var i = 0;
            while (this.Children[i].Source != component)
            {
                i++;
                if(i == this.Children.Count) return; // such component was not in list
            }
            var child = this.Children[i];
            this.Children.RemoveAt(i);
            child.Dispose();
        }

        /// <summary>
        /// New wrappers are appended at the end, wherever the component sits in the game's own
        /// order.
        /// </summary>
        private void OnComponentAdded(GameComponent component)
        {
            var child = Factory.CreateGameComponentContainer(component, this);
            if (!(child is EmptyContainer))
                this.Children.Add(child);
        }

        #endregion
    }
}
