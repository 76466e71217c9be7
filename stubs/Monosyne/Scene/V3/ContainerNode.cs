// Stand-in for the engine's Monosyne.Scene.V3.ContainerNode: a node whose children can be added and removed.
using System;
using Monosyne.Components;

namespace Monosyne.Scene.V3
{
    public class ContainerNode : AbstractNode
    {
        public ContainerNode(Game game) : base(game)
        {
        }

        public ContainerNode(Game game, int capacity) : base(game, capacity)
        {
        }

        public event Action<AbstractNode> ComponentAdded;

        public event Action<AbstractNode, ComponentRemoveMode> ComponentRemoved;

        public void Add(AbstractNode node)
        {
            AddChild(node);
        }

        public bool Remove(AbstractNode node)
        {
            return RemoveChild(node);
        }

        public void RemoveAllChildren(ComponentRemoveMode mode = ComponentRemoveMode.ByReparent)
        {
            foreach (var child in GetArray())
            {
                RemoveChild(child);
                if (mode == ComponentRemoveMode.Dispose) child.Dispose();
            }
        }

        protected override void OnChildAdded(AbstractNode child)
        {
            ComponentAdded?.Invoke(child);
        }

        protected override void OnChildRemoved(AbstractNode child)
        {
            ComponentRemoved?.Invoke(child, ComponentRemoveMode.ByReparent);
        }
    }
}
