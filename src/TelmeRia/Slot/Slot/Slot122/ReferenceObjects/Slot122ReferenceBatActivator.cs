/*
 * Drives flying-bat instances built around one shared scene node. The constructor wraps that node
 * in a ReferenceModelNode. Each Start shifts its positions by _offset, adds a render record to the
 * shared render, and records a BatFlyingInfo keyed by the start and middle points. Stop finds
 * records with the same start and middle points and removes them. When no records are left, it
 * posts the convention's stop state to the node's parent.
 */
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.SlotCommon.Slot122.ReferenceObjects;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.Core;
using Monosyne.Scene.V3;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot122.ReferenceObjects
{
    /// <summary>
    /// Holds the points that identify one flight, plus the node it animates. Stop matches entries
    /// on StartPosition and MiddlePosition.
    /// </summary>
    struct BatFlyingInfo
    {
        public readonly Vector2D StartPosition;
        public readonly Vector2D MiddlePosition;  
        public readonly Monosyne.Components.GameComponent SceneObject;
        public BatFlyingInfo(Vector2D startPosition, Vector2D middlePosition, Monosyne.Components.GameComponent sceneObject)
        {
            this.StartPosition = startPosition;
            this.MiddlePosition = middlePosition;
            this.SceneObject = sceneObject;
        }
    }

    class Slot122ReferenceBatActivator
    {
        readonly AbstractNode _referencedObject;     
        /// <summary>
        /// Lists the flights that are active now. Only non-null entries are ever added.
        /// </summary>
        readonly List<BatFlyingInfo?> _anticipatorsByReels;
        readonly AnimationNameConvention _animationConvention;
        readonly Slot122ReferenceRenderObjectWithScaleAndBezierMoving _render;
        readonly Vector2D _offset;

        public Slot122ReferenceBatActivator(
    AbstractNode referencedObject, AnimationNameConvention animationConvention, Slot122ReferenceRenderObjectWithScaleAndBezierMoving render, Vector2D offset)
        {
            this._offset = offset;
            this._animationConvention = animationConvention;
            this._render = render;
            this._anticipatorsByReels = new List<BatFlyingInfo?>();
            // The original node is moved inside a new ReferenceModelNode, and that wrapper goes
            // back under the original parent. As a result, _referencedObject.Parent is the
            // original parent. If the parent is not a ControlNode, the cast gives null and
            // RemoveChild throws.
            ContainerNode parent = referencedObject.Parent as ControlNode;
            ReferenceModelNode modelNode = new ReferenceModelNode(referencedObject.Game);
            parent.RemoveChild(referencedObject);
            modelNode.AddChild(referencedObject);
            parent.AddChild(modelNode);
            this._referencedObject = modelNode;
        }

        public void Start(
            Vector2D startPosition, 
            Vector2D middlePosition, 
            Vector2D endPosition,
            int moveDuration,
            Vector2D startScale,
            Vector2D endScale,
            float scaleDuration )
        {
            if (this._referencedObject == null)
                return;
            // Callers pass scene positions, and the offset turns them into positions relative to
            // the node. Example: offset (300, 200) and startPosition (500, 400) give (200, 200).
            Vector2D start = startPosition - _offset;
            Vector2D middle = middlePosition - _offset;
            Vector2D end = endPosition - _offset;
            ReferenceComplexSceneObject reference = new ReferenceComplexSceneObject
            {
                SceneObject = this._referencedObject,
                StartPosition = start,
                MiddlePosition = middle,
                EndPosition = end,
                MoveDuration = moveDuration,
                StartScale = startScale,
                EndScale = endScale,
                ScaleDuration = scaleDuration
            };
            // A render record is added on every call, including calls that repeat the same points.
            this._render.RenderedObjects.Add(reference);
            // All() is true on an empty list, so the first flight always posts the start state.
            // Later flights post it only if every tracked flight differs from the new one in all
            // four coordinates. Example: a tracked start of (200, 200) and a new start of (200,
            // 300) share X, so no event is posted.
            if(this._anticipatorsByReels.All((a) => 
            (a != null && a.Value.StartPosition.X != start.X && a.Value.StartPosition.Y != start.Y 
            && a.Value.MiddlePosition.X != middle.X && a.Value.MiddlePosition.Y != middle.Y)
            ))
            {
                this._referencedObject.Parent.PostStateMachineEvent(this._animationConvention.GetStartStateName());
            }
            // The flight is recorded after the check, so it is never compared with itself.
            this._anticipatorsByReels.Add(new BatFlyingInfo?(
                new BatFlyingInfo(start, 
                middle,
                this._referencedObject)));
        }

        /// <summary>
        ///  stops animation anticipator
        /// </summary>
        public void Stop(
            Vector2D startPosition, 
            Vector2D middlePosition, 
            Vector2D endPosition)
        {
            Vector2D start = startPosition - _offset;
            Vector2D middle = middlePosition - _offset;
            Vector2D end = endPosition - _offset;
            // Matching uses exact float equality on the offset-adjusted start and middle points.
            // ToList takes a snapshot, so the loop can remove items from _anticipatorsByReels.
            List<BatFlyingInfo?> anticipators
                = this._anticipatorsByReels
                .Where(a => a != null && a.Value.StartPosition.X == start.X
                && a.Value.StartPosition.Y == start.Y
                && a.Value.MiddlePosition.X == middle.X
                && a.Value.MiddlePosition.Y == middle.Y).ToList();
            for (int i = 0; i < anticipators.Count; i++)
            {
                BatFlyingInfo? anticipator = anticipators[i];
                if (anticipator == null)
                    continue;
                // Remove on a nullable struct compares by value and drops the first equal entry.
                this._anticipatorsByReels.Remove(anticipator);
                // Each matched entry removes at most one render record: the first one with the
                // same start and middle points.
                ReferenceComplexSceneObject renderObject = this._render.RenderedObjects
                    .FirstOrDefault(o => o.StartPosition.X == start.X
                       && o.StartPosition.Y == start.Y
                       && o.MiddlePosition.X == middle.X
                       && o.MiddlePosition.Y == middle.Y);
                if (renderObject != null)
                    this._render.RenderedObjects.Remove(renderObject);
                // The stop state is posted only when the last tracked flight has been removed.
                // SceneObject is the wrapper, so its parent is the same node that received the
                // start event.
                if (this._anticipatorsByReels.Count == 0)
                    ((AbstractNode)anticipator.Value.SceneObject.GetParent()).PostStateMachineEvent(this._animationConvention.GetStopStateName());
            }
        }
    }
}
