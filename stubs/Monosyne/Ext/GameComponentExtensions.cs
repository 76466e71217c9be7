// Stand-in for the engine's Monosyne.Ext.GameComponentExtensions: the node helpers for code that holds a node as a
// GameComponent; on anything that is not a V3 node they do nothing.
using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Models;
using Monosyne.Scene.V3;

namespace Monosyne.Ext
{
    public static class GameComponentExtensions
    {
        public static void PostStateMachineEvent(this GameComponent component, string eventName)
        {
            (component as AbstractNode)?.PostStateMachineEvent(eventName);
        }

        public static bool IsInState(this GameComponent component, string stateId)
        {
            return component is AbstractNode node && node.IsInState(stateId);
        }

        public static float FindStateDuration(this GameComponent component, string stateId)
        {
            return (component as AbstractNode)?.FindStateDuration(stateId) ?? 0f;
        }

        /// <summary>An empty action on anything that is not a V3 node (it has no such animation).</summary>
        public static AbstractIntervalAction CollectParallelAction(this GameComponent component, string stateId)
        {
            return component is AbstractNode node ? node.CollectParallelAction(stateId) : new EmptyIntervalAction();
        }

        /// <summary>The enter actions of the active state of the node and of every node beneath (the animation it
        /// plays now), run side by side; an empty parallel on anything that is not a V3 node.</summary>
        public static AbstractIntervalAction CollectParallelAction(this GameComponent component)
        {
            if (!(component is AbstractNode node))
            {
                return new ParallelInterval();
            }

            var actions = new[] {node}.Concat(node.Descendants())
                .Select(n => n.GetStateMachine()?.GetActiveStates().FirstOrDefault()?.EnterAction)
                .Where(a => a != null)
                .ToList();
            return new ParallelInterval(actions);
        }

        public static SoundPlayerNode GetSound(this GameComponent component)
        {
            return (component as AbstractNode)?.GetSound();
        }

        public static TransformModel GetTransformModel(this GameComponent component)
        {
            return (component as AbstractNode)?.TransformModel;
        }

        public static List<T> FindAllByPattern<T>(this GameComponent component, string pattern, int firstIndex = 0) where T : AbstractNode
        {
            return (component as AbstractNode)?.FindAllByPattern<T>(pattern, firstIndex) ?? new List<T>();
        }

        /// <summary>The node named by the pattern with the index ("button_{0}", 0: button_0), as BfSearch finds it.</summary>
        public static T GetChildByPattern<T>(this GameComponent component, string pattern, int index) where T : GameComponent
        {
            return (component as AbstractNode)?.BfSearch<T>(string.Format(pattern, index));
        }

        public static List<AbstractNode> FindAllByPattern(this GameComponent component, string pattern, int firstIndex = 0)
        {
            return component.FindAllByPattern<AbstractNode>(pattern, firstIndex);
        }

        /// <summary>Wraps a node (AbstractNode.Wrap); a component that is no node is returned as it is.</summary>
        public static GameComponent Wrap(this GameComponent component)
        {
            return (component as AbstractNode)?.Wrap() ?? component;
        }

        public static GameComponent GetParent(this GameComponent component)
        {
            return (component as AbstractNode)?.Parent;
        }
    }
}
