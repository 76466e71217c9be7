namespace AutomationApi.Navigator
{
    using System.Collections.Generic;
    using System.Linq;
    using Container;
    using XPath;

    /// <summary>
    /// Exposes the container tree to XPath. Elements are containers; an _attributeIndex of -1 means
    /// the navigator sits on the element, otherwise on that attribute.
    /// </summary>
    internal class MonosyneNavigator : XPathNavigator
    {
        private static readonly IEqualityComparer<IGameComponentContainer> ContainerComparer = new GameComponentContainerComparer();
        private readonly IGameComponentContainer _root;
        private IGameComponentContainer _source;

        ///<summary>
        ///     Initialize a new instance of <see cref="MonosyneNavigator" />.
        ///</summary>
        public MonosyneNavigator(IGameComponentContainer root)
        {
            _root = root;
            _source = _root;
        }

        /// <summary>
        /// Clones share _root and start at the same container; moving one later does not move the
        /// other.
        /// </summary>
        protected MonosyneNavigator(MonosyneNavigator other) : base(other)
        {
            _root = other._root;
            _source = other._source;
        }

        /// <inheritdoc />
        ///
        /// <summary>Gets the value.</summary>

        public override string Value
        {
            get
            {
                // Only attributes carry a value; an element reports an empty string.
                if (_attributeIndex == -1)
                {
                    return "";
                }

                return _source.GetAttributeValue(LocalName);
            }
        }

        /// <inheritdoc />
        ///
        /// <summary>Gets the name of the local.</summary>

        public override string LocalName
        {
            get
            {
                if (_attributeIndex == -1)
                {
                    return _source.GetName();
                }

                // Attributes are addressed by position, so GetAttributes must return them in the
                // same order on every call.
                return _source.GetAttributes().ElementAt(_attributeIndex);
            }
        }

        /// <inheritdoc />
        ///
        /// <summary>Deep copies this navigator.</summary>
        ///
        /// <returns>A copy of this object.</returns>

        public override XPathNavigator Clone()
        {
            return new MonosyneNavigator(this);
        }

        /// <summary>Gets the container.</summary>
        ///
        /// <returns>The container.</returns>

        public IGameComponentContainer GetContainer()
        {
            return _source;
        }

        /// <inheritdoc />
        ///
        /// <summary>Query if this object is same position as another.</summary>
        ///
        /// <param name="other">The other navigator.</param>
        ///
        /// <returns>True if the two objects represent the same position, false if not.</returns>

        public override bool IsSamePosition(XPathNavigator other)
        {
            var monosyneNavigator = other as MonosyneNavigator;
            // Positions match when both sit on containers the comparer treats as equal; any other
            // navigator type never matches.
            return monosyneNavigator != null && ContainerComparer.Equals(_source, monosyneNavigator._source);
        }

        /// <inheritdoc />
        ///
        /// <summary>Moves to.</summary>
        ///
        /// <param name="other">The other.</param>
        ///
        /// <returns>True if it succeeds, false if it fails.</returns>

        public override bool MoveTo(XPathNavigator other)
        {
            var monosyneNavigator = other as MonosyneNavigator;
            // Only a navigator over the same root can be adopted; otherwise this one stays where
            // it is.
            if (monosyneNavigator != null && ContainerComparer.Equals(monosyneNavigator._root, _root))
            {
                _source = monosyneNavigator._source;
                _attributeIndex = monosyneNavigator._attributeIndex;
                return true;
            }

            return false;
        }

        /// <inheritdoc />
        ///
        /// <summary>Move to the first attribute.</summary>
        ///
        /// <returns>True if there is a first attribute, false if not.</returns>

        public override bool MoveToFirstAttribute()
        {
            if (_source.GetAttributes().Any())
            {
                _attributeIndex = 0;
                return true;
            }

            // With no attributes the index goes back to -1, so the navigator stays on the element.
            _attributeIndex = -1;
            return false;
        }

        /// <inheritdoc />
        ///
        /// <summary>Move to the first child.</summary>
        ///
        /// <returns>True if it succeeds, false if it fails.</returns>

        public override bool MoveToFirstChild()
        {
            var children = _source.GetChildren();
            if (children.Count != 0)
            {
                _source = children[0];
                return true;
            }

            return false;
        }

        /// <inheritdoc />
        ///
        /// <summary>Move to identifier.</summary>
        ///
        /// <param name="id">The identifier.</param>
        ///
        /// <returns>True if it succeeds, false if it fails.</returns>

        public override bool MoveToId(string id)
        {
            var found = _source.FindById(id);
            // A failed lookup leaves the position unchanged.
            if (found != null)
            {
                _source = found;
                return true;
            }

            return false;
        }

        /// <inheritdoc />
        ///
        /// <summary>Move to next.</summary>
        ///
        /// <returns>True if it succeeds, false if it fails.</returns>

        public override bool MoveToNext()
        {
            // The root has no siblings here, even if its container has a parent.
            if (_source.Equals(_root))
            {
                return false;
            }

            var parent = _source.GetParent();
            if (parent != null)
            {
                var children = parent.GetChildren();
                var childrenCount = children.Count;
                int currIndex = 0;
                // Linear search for the current container among its parent's children.
                while (currIndex < childrenCount)
                {
                    if (ContainerComparer.Equals(_source, children[currIndex]))
                    {
                        break;
                    }

                    ++currIndex;
                }

                // The last child has no next sibling.
                if (currIndex == childrenCount - 1)
                {
                    return false;
                }

                _source = children[currIndex + 1];

                return true;
            }

            return false;
        }

        /// <inheritdoc />
        ///
        /// <summary>Move to next attribute.</summary>
        ///
        /// <returns>True if it succeeds, false if it fails.</returns>

        public override bool MoveToNextAttribute()
        {
            var attributes = _source.GetAttributes();
            // The index stops at the last attribute; going past it resets to -1, back on the
            // element.
            if (attributes != null && _attributeIndex < attributes.Count() - 1)
            {
                ++_attributeIndex;
                return true;
            }

            _attributeIndex = -1;
            return false;
        }

        /// <inheritdoc />
        ///
        /// <summary>Move to parent.</summary>
        ///
        /// <returns>True if it succeeds, false if it fails.</returns>

        public override bool MoveToParent()
        {
            // An attribute's parent is its owning element.
            if (_attributeIndex != -1)
            {
                _attributeIndex = -1;
                return true;
            }

            // The root acts as the top of the tree, so XPath cannot climb above the scene root's
            // container.
            if (ContainerComparer.Equals(_source, _root))
            {
                return false;
            }

            var parent = _source.GetParent();
            if (parent != null)
            {
                _source = parent;
                return true;
            }

            return false;
        }
    }
}
