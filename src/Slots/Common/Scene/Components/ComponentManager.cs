/*
 * Each Add removes the node first, then reinserts it, shows it when its mode asks, adds it to the
 * game if absent, and renumbers DrawOrder from list positions. Remove undoes this according to the
 * mode. IsCovered reads the same ordering.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;

namespace Slots.Common.Scene.Components
{
    /// <summary>
    /// Keeps the game's components on screen in order: a new one goes above the others, below those kept on
    /// top unless it is kept on top itself. Its place in the list is its draw order.
    /// </summary>
    public class ComponentManager : IComponentManager
    {
        private readonly List<KeyValuePair<AbstractNode, ComponentOption>> _components = new List<KeyValuePair<AbstractNode, ComponentOption>>();

        public ComponentManager(Game game)
        {
            Game = game;
        }

        public Game Game { get; }

        public void Add(AbstractNode component, ComponentOption option)
        {
            Remove(component);
            // A Top node goes to the end; any other goes before the first Top node, so [A, T1, T2]
            // plus B gives [A, B, T1, T2]. With no Top node, FindIndex returns -1 and the node
            // goes to the end.
            var index = (option.Mode & Mode.Top) != 0
                ? _components.Count
                : _components.FindIndex(c => (c.Value.Mode & Mode.Top) != 0);
            _components.Insert(index < 0 ? _components.Count : index, new KeyValuePair<AbstractNode, ComponentOption>(component, option));
            if ((option.Mode & Mode.ShowHide) != 0)
            {
                component.Visible = true;
            }

            if (!Game.Children.Contains(component))
            {
                Game.Add(component);
            }

            // Renumbering keeps DrawOrder equal to position. Remove does not renumber, so gaps
            // left by a removal close only at the next Add.
            for (var i = 0; i < _components.Count; i++)
            {
                _components[i].Key.DrawOrder = i;
            }
        }

        public void Remove(AbstractNode component, ComponentRemoveMode mode = ComponentRemoveMode.ByReparent)
        {
            var index = _components.FindIndex(c => c.Key == component);
            if (index < 0)
            {
                return;
            }

            var option = _components[index].Value;
            _components.RemoveAt(index);
            if ((option.Mode & Mode.ShowHide) != 0)
            {
                component.Visible = false;
            }

            // Disposing always takes the node out of the game first, whatever its mode.
            if ((option.Mode & Mode.Remove) != 0 || mode == ComponentRemoveMode.Dispose)
            {
                Game.Remove(component);
            }

            if (mode == ComponentRemoveMode.Dispose)
            {
                component.Dispose();
            }
        }

        public bool IsCovered(AbstractNode component)
        {
            var index = _components.FindIndex(c => c.Key == component);
            // Only nodes above it count, and only those not marked Transparent. A node not managed
            // here is never covered.
            return index >= 0 && _components.Skip(index + 1).Any(c => !c.Value.Transparent);
        }
    }
}
