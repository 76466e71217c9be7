// Stand-in for the engine's Monosyne.Ext.NodeExtensions: the V3 node helpers the game calls, for the state machine
// of a node (a ControlNode's; other nodes have none), for looking nodes up and for its sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext.Actions;
using Monosyne.Fsm;
using Monosyne.Models;
using Monosyne.Scene.V3;

namespace Monosyne.Ext
{
    public static class NodeExtensions
    {
        public static BaseState GetStateMachine(this AbstractNode node)
        {
            return (node as ControlNode)?.StateMachine;
        }

        /// <summary>Sends the event; the task finishes once the transition and the entered state's action have run.</summary>
        public static Task PostStateMachineEventAsync(this AbstractNode node, string eventName, CancellationToken cancellationToken = default)
        {
            var stateMachine = node.GetStateMachine();
            if (stateMachine == null)
            {
                return Task.CompletedTask;
            }

            if (cancellationToken.IsCancellationRequested)
            {
                return Task.FromCanceled(cancellationToken);
            }

            stateMachine.SendEvent(eventName);
            return stateMachine.WaitIdleAsync(cancellationToken);
        }

        /// <summary>An action that sends the event, then waits the duration (when positive) or the state's enter action's.</summary>
        public static AbstractIntervalAction PostStateMachineEventAndWait(this AbstractNode node, string eventName, float duration = 0f)
        {
            var state = node.GetStateMachine()?.FindStateById(eventName);
            if (state == null)
            {
                return null;
            }

            var wait = (int) System.Math.Round(duration) > 0 ? (int) System.Math.Round(duration) : state.EnterAction?.DurationInMilliseconds ?? 0f;
            return new SequenceInterval(
                new FuncIntervalAction(() => node.PostStateMachineEvent(eventName)),
                new EmptyIntervalAction(wait));
        }

        public static bool IsInState(this AbstractNode node, string stateId)
        {
            var stateMachine = node.GetStateMachine();
            return stateMachine != null && stateMachine.GetActiveStates().Any(s => s.Id == stateId);
        }

        /// <summary>The id of the machine's active state; empty when none is active.</summary>
        public static string GetActiveStateId(this AbstractNode node)
        {
            return node.GetStateMachine()?.GetActiveStates().FirstOrDefault()?.Id ?? string.Empty;
        }

        public static string GetCurrentStateId(this AbstractNode node)
        {
            return node.GetActiveStateId();
        }

        /// <summary>The state's own enter action; an empty one when the node has no such state.</summary>
        public static AbstractIntervalAction GetAnimation(this AbstractNode node, string stateId)
        {
            return node.GetStateMachineAction(stateId) ?? new EmptyIntervalAction();
        }

        public static AbstractIntervalAction GetStateMachineAction(this AbstractNode node, string stateId)
        {
            return node.GetStateMachine()?.FindStateById(stateId)?.EnterAction;
        }

        /// <summary>How long the state's enter action lasts, in milliseconds.</summary>
        public static float FindStateDuration(this AbstractNode node, string stateId)
        {
            return node.GetStateMachineAction(stateId)?.DurationInMilliseconds ?? 0f;
        }

        public static void RestartStateMachine(this AbstractNode node)
        {
            node.GetStateMachine()?.Restart();
        }

        public static TransformModel GetTransformModel(this AbstractNode node)
        {
            return node.TransformModel;
        }

        /// <summary>Takes every child out of the node (disposing them in Dispose mode), then adds the child at the position.</summary>
        public static void SetSingleChild(this ContainerNode node, AbstractNode child, ComponentRemoveMode removeMode = ComponentRemoveMode.Dispose, Vector2D pos = default(Vector2D))
        {
            node.RemoveAllChildren(removeMode);
            child.TransformModel.Position = pos;
            node.Add(child);
        }

        public static IList<T> GetAllChildByPattern<T>(this AbstractNode node, string pattern, int firstIndex = 0) where T : AbstractNode
        {
            return node.FindAllByPattern<T>(pattern, firstIndex);
        }

        /// <summary>Where the other node is, in the space of this node's parent.</summary>
        public static Vector2D GetPositionRelativeTo(this AbstractNode node, AbstractNode other)
        {
            var world = other.CalculateTransformModel().Position;
            return node.Parent == null ? world : node.Parent.CalculateTransformModel().InvertTransformVector(world);
        }

        /// <summary>An action that moves the node to where the target is over the duration.</summary>
        public static AbstractIntervalAction GetMoveAction(this AbstractNode node, AbstractNode target, int durationInMilliseconds)
        {
            return new MoveToObjectV3(node, target) {DurationInMilliseconds = durationInMilliseconds};
        }

        /// <summary>Moves the node along the quadratic Bezier curve over the duration.</summary>
        public static Task QuadraticBezierMoveAsync(this AbstractNode node, int durationInMilliseconds, Vector2D start, Vector2D middle, Vector2D end,
            CancellationToken cancellationToken = default)
        {
            return node.StartActionAsync(new QuadraticBezierMoveActionV3(node, durationInMilliseconds, start, middle, end), cancellationToken);
        }

        /// <summary>Starts the action on the node's frame loop.</summary>
        public static void StartAction(this AbstractNode node, AbstractIntervalAction action)
        {
            new ActionActivator(node.Game.FramePulse, action).Start();
        }

        /// <summary>The enter actions of the state of that id in the node and every node beneath, run side by side; an
        /// empty action where no node has that state (the callers leave an icon without that animation as it is).</summary>
        public static AbstractIntervalAction CollectParallelAction(this AbstractNode node, string stateId)
        {
            var actions = new[] {node}.Concat(node.Descendants())
                .Select(n => n.GetStateMachine())
                .Where(m => m != null && m.Children.Any(s => s.Id == stateId))
                .Select(m => m.FindStateById(stateId).EnterAction)
                .Where(a => a != null)
                .ToList();
            return actions.Count == 0 ? new EmptyIntervalAction() : new ParallelInterval(actions);
        }
    }
}
