/*
 * Base for containers that each wrap one GameComponent for navigation. Subclasses supply geometry,
 * visibility, projection and children. This class keeps the source, parent and custom attribute
 * provider, and answers id lookup, migration parent, attribute names and attribute values. An
 * attribute value comes from the custom attribute provider when it claims the name, and otherwise
 * from the component's reflected property map.
 */
using System.Collections.Generic;
using AutomationApi.Navigator.Container.CustomAttributes;
using AutomationApi.Navigator.Mapping;
using Monosyne;
using Monosyne.Components;
using Monosyne.Graphics.States;

namespace AutomationApi.Navigator.Container
{
    internal abstract class GameComponentContainerBase<T> : ContainerBase, IGameComponentContainer where T : GameComponent
    {
        protected readonly T _source;
        private readonly IGameComponentContainer _parent;
        private readonly ICustomAttributeProvider _customAttributeProvider;

        public abstract Vector2D CalculateLocalToWorld(Vector2D point);
        public abstract Vector2D[] CalculateCornerPointsInWorld(RectangleF rect);
        public abstract RectangleF GetBoundingRectInWorld(RectangleF rectangle);
        public abstract RectangleF GetCornerPoints();
        public abstract RasterizerContext RasterizerContext { get; }

        public abstract bool IsVisible();
        public abstract ProjectionState GetProjectionState();
        public abstract IReadOnlyList<IGameComponentContainer> GetChildren();

        protected GameComponentContainerBase(T source, IContainerFactory factory, ISceneTypeNameMapping typeNameMapping, IGameComponentContainer parent, ICustomAttributeProvider customAttributeProvider) : base(factory, typeNameMapping)
        {
            _source = source;
            _parent = parent;
            _customAttributeProvider = customAttributeProvider;
        }

        /// <summary>
        /// Copies the source, parent and custom attribute provider.
        /// </summary>
        protected GameComponentContainerBase(GameComponentContainerBase<T> other) : base(other)
        {
            _source = other._source;
            _parent = other._parent;
            _customAttributeProvider = other._customAttributeProvider;
        }

        /// <summary>
        /// Searches the children depth-first before checking this node, so a descendant with the
        /// same id wins over this container; returns null when nothing matches.
        /// </summary>
        public IGameComponentContainer FindById(string id)
        {
            foreach (var child in GetChildren())
            {
                var finded = child.FindById(id);
                if (finded != null) return finded;
            }

            return _source.Id == id ? this : null;
        }

        /// <summary>
        /// Defers to the parent, so the answer comes from the first ancestor that overrides this,
        /// or is null once the chain reaches a node without a parent.
        /// </summary>
        public virtual IGameComponentContainer GetMigrationParentIfExist()
        {
            return _parent?.GetMigrationParentIfExist();
        }

        public virtual bool IsMigrationNode => false;

        public ICollection<string> GetAttributes()
        {
            var propertyMap = _source.GetPropertyMap();

            // Returns an empty list when the component has no property map.
            return (ICollection<string>)propertyMap?.PropertyHolders.Keys ?? new List<string>();
        }

        public virtual Rectangle TouchableArea => Rectangle.Empty;

        /// <summary>
        /// Property values are converted with ToString, and a null value becomes an empty string.
        /// </summary>
        public virtual string GetAttributeValue(string atrName)
        {
            if (_customAttributeProvider.IsCustomAttribute(atrName))
                return _customAttributeProvider.GetValue(this, atrName);

            var tmp = _source.GetPropertyMap().GetPropertyHolder(atrName).GetObject(_source);

            return tmp != null ? tmp.ToString() : "";
        }

        public IGameComponentContainer GetParent()
        {
            return _parent;
        }

        public override object Source => _source;
    }
}
