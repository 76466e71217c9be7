/*
 * Strategies that compute a rectangle for a scene component of a given type and return
 * Rectangle.Empty when the component does not match. The one-type form applies its delegate
 * directly; the two-type form first pulls a property from the node and then sizes that property.
 */
using Monosyne;
using Monosyne.Components;

namespace AutomationApi.API.Ext
{
    public interface ISizeResolver
    {
        Rectangle Resolve(GameComponent gameComponent);
    }

    internal sealed class SizeResolver<TGameComponent> : ISizeResolver
        where TGameComponent : GameComponent
    {
        private readonly System.Func<TGameComponent, Rectangle> _resolver;

        public SizeResolver(System.Func<TGameComponent, Rectangle> resolver)
        {
            _resolver = resolver;
        }

        public Rectangle Resolve(GameComponent gameComponent)
        {
            // A null argument also gives Empty, since the as cast yields null.
            var castedGameComponent = gameComponent as TGameComponent;
            if (castedGameComponent == null)
                return Rectangle.Empty;
            return _resolver(castedGameComponent);
        }
    }

    internal sealed class SizeResolver<TNode, TProperty> : ISizeResolver
        where TNode : GameComponent
        where TProperty : class
    {
        private readonly System.Func<TNode, TProperty> _nodePropertyResolver;
        private readonly System.Func<TProperty, Rectangle> _resolver;

        public SizeResolver(System.Func<TNode, TProperty> nodePropertyResolver, System.Func<TProperty, Rectangle> resolver)
        {
            _nodePropertyResolver = nodePropertyResolver;
            _resolver = resolver;
        }

        /// <summary>
        /// Empty when the node is not a TNode or the extracted property is null, so the second
        /// delegate is never called with null.
        /// </summary>
        public Rectangle Resolve(GameComponent gameComponent)
        {
            TProperty property = null;
            var node = gameComponent as TNode;
            if (node != null)
                property = _nodePropertyResolver(node);

            if(property == null)
                return Rectangle.Empty;

            return _resolver(property);
        }
    }
}
