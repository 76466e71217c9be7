// Stand-in for the engine's Monosyne.Scene.V3.ContainerNode: a node whose children can be added and removed. An
// event delivered to it passes its event filters first; one that a filter swallows goes no further. Only widgets
// (WidgetNode.SendEvent) take events sent by the game: a container has no SendEvent of its own, so that inside the
// game's node classes a call SendEvent(stateMachine, name) reaches the statically imported
// Monosyne.Fsm.BaseStateExtension.SendEvent, as those classes call it.
using System;
using System.Collections.Generic;
using Monosyne.Components;
using Monosyne.Events;
using Monosyne.Events.Filters;

namespace Monosyne.Scene.V3
{
    public class ContainerNode : AbstractNode, IEventListener
    {
        public ContainerNode(Game game) : base(game)
        {
        }

        public ContainerNode(Game game, int capacity) : base(game, capacity)
        {
        }

        public List<AbstractEventFilter> EventFilters { get; } = new List<AbstractEventFilter>();

        public event Action<AbstractNode> ComponentAdded;

        public event Action<AbstractNode, ComponentRemoveMode> ComponentRemoved;

        public void Add(AbstractNode node)
        {
            AttachChild(node);
        }

        public bool Remove(AbstractNode node)
        {
            return RemoveChild(node);
        }

        public void RemoveAllChildren(ComponentRemoveMode mode = ComponentRemoveMode.ByReparent)
        {
            foreach (var child in ChildrenCopy()) RemoveChild(child, mode);
        }

        /// <summary>Delivers an event to the node: its filters, then OnEvent.</summary>
        internal void DeliverEvent(Event e)
        {
            foreach (var filter in EventFilters.ToArray())
            {
                if (filter.FilterEvent(this, e)) return;
            }
            OnEvent(e);
        }

        /// <summary>Handles an event that passed the filters.</summary>
        protected virtual void OnEvent(Event e)
        {
        }

        protected override void OnChildAdded(AbstractNode child)
        {
            ComponentAdded?.Invoke(child);
        }

        protected override void OnChildRemoved(AbstractNode child, ComponentRemoveMode mode)
        {
            ComponentRemoved?.Invoke(child, mode);
        }
    }
}
