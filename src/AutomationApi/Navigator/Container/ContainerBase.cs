namespace AutomationApi.Navigator.Container
{
    using System;
    using System.Collections.Generic;
    using Mapping;

    ///  <summary>
    ///         Base class for <see cref="IGameComponentContainer" />
    ///     implementation.
    ///     <para>
    ///         Inherited implementations should cover different game node types in belonging to one
    ///         node-interface family. There can be cases of using of subclass.
    /// </para>
    ///     <para>
    ///         Realized simple memory management by disposing of child nodes.
    /// </para>
    /// </summary>

    internal abstract class ContainerBase : IDisposable
    {
        protected readonly IContainerFactory Factory;
        protected readonly ISceneTypeNameMapping TypeNameMapping;
        /// <summary>
        /// May be null; disposal disposes each child and sets it back to null.
        /// </summary>
        protected List<IGameComponentContainer> Children;

        protected ContainerBase(IContainerFactory factory, ISceneTypeNameMapping typeNameMapping)
        {
            Factory = factory;
            TypeNameMapping = typeNameMapping;
        }

        /// <summary>
        /// Copies share the factory and name mapping but not Children.
        /// </summary>
        protected ContainerBase(ContainerBase other)
        {
            Factory = other.Factory;
            TypeNameMapping = other.TypeNameMapping;
        }

        /// <summary>Gets the node object.</summary>
        ///
        /// <value>The node object.</value>

        public abstract object Source { get; }

        /// <inheritdoc />
        ///
        /// <summary>Performs application-defined tasks associated with freeing, releasing, or resetting
        ///     unmanaged resources.</summary>

        public void Dispose()
        {
            // Disposing releases the subtree, since each child is disposed as well.
            Dispose(true);
        }

        /// <summary>Gets the name.</summary>
        ///
        /// <returns>The name.</returns>

        public string GetName()
        {
            // The name comes only from the mapping applied to Source.
            return TypeNameMapping.GetName(Source);
        }

        /// <summary>Query if 'other' is source equal to.</summary>
        ///
        /// <param name="other">The other <see cref="IGameComponentContainer" />.</param>
        ///
        /// <returns>True if source equal to, false if not.</returns>

        public bool IsSourceEqualTo(IGameComponentContainer other)
        {
            // compare references
            return Source == other.Source;
        }

        ///  <summary>
        ///         Subscribe to node collection changing.
        /// </summary>
        /// <example>
        ///         In concrete <see cref="IGameComponentContainer" />
        ///         implementation
        /// </example>
        /// <code>subscribe to node x.Children changing</code>
        /// <seealso cref="UnsubdcribeFromCollection" />

        protected abstract void SubdcribeToCollection();

        ///  <summary>
        ///         Unsubscribe from node collection changing.
        /// </summary>
        /// <example>
        ///         In concrete <see cref="IGameComponentContainer" />
        ///         implementation
        /// </example>
        /// <code>unsubscribe from node x.Children changing</code>
        /// <seealso cref="SubdcribeToCollection" />

        protected abstract void UnsubdcribeFromCollection();

        /// <summary>Releases the unmanaged resources used by this object and optionally releases the
        ///     managed resources.</summary>
        ///
        /// <param name="dispose">True to release both managed and unmanaged resources; false to
        ///     release only unmanaged resources.</param>
        protected virtual void Dispose(bool dispose)
        {
            // With false, nothing is released.
            if (dispose)
            {
                // Unsubscribing first stops collection change notifications before the children
                // are torn down.
                UnsubdcribeFromCollection();
                DisposeChildren();
            }
        }

        /// <summary>Releases the child nodes.</summary>
        private void DisposeChildren()
        {
            if (Children != null)
            {
                foreach (var gameComponentContainer in Children)
                {
                    gameComponentContainer.Dispose();
                }

                // A second Dispose then finds no children to release.
                Children = null;
            }
        }
    }
}
