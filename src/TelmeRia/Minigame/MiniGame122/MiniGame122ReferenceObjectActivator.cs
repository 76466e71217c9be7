/*
 * Starts and stops bat flights on a shared render object. The constructor moves each given node
 * under a new ReferenceModelNode in its old container and keeps the wrappers. Start turns the item
 * and target positions into render space, adds a ReferenceNode for drawing and records the start
 * point. Stop looks up records by that same computed start point and removes them together with
 * their drawn nodes. Start and Stop therefore need the same start position and object index.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.ReferenceAnticipators;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Minigame.MiniGame122
{
    internal class MiniGame122ReferenceObjectActivator
    {
        private readonly AbstractNode[] _referencedObjects;
        /// <summary>
        /// One entry per running flight, identified by its computed start position.
        /// </summary>
        private readonly List<ReelAnticipatorInfo?> _anticipatorsByReels;
        private readonly AnimationNameConvention _animationConvention;
        private readonly MiniGame122ReferenceRenderObject _render;
        private readonly Vector2D[] _offsets;

        public MiniGame122ReferenceObjectActivator(AbstractNode[] referencedObjects,
            AnimationNameConvention animationConvention, MiniGame122ReferenceRenderObject render, Vector2D[] offsets)
        {
            _offsets = offsets;
            _animationConvention = animationConvention;
            _render = render;
            _anticipatorsByReels = new List<ReelAnticipatorInfo?>();
            _referencedObjects = new AbstractNode[referencedObjects.Length];

            for (int i = 0; i < referencedObjects.Length; i++)
            {
                var controlNode = referencedObjects[i].Parent as ControlNode;
                var container = controlNode as ContainerNode;

                var reference = new ReferenceModelNode(referencedObjects[i].Game);
                
                // Removed first so the node has a single parent when it goes under the wrapper;
                // the wrapper then takes its place in the container.
                container.RemoveChild(referencedObjects[i]);
                reference.AddChild(referencedObjects[i]);
                container.AddChild(reference);

                _referencedObjects[i] = reference;
            }
        }

        public void Start(Vector2D startPosition, Vector2D endPosition, int duration, int objectIndex)
        {
            if (_referencedObjects == null)
            {
                return;
            }

            // Example: item position (100,200), parent position (50,0) and offset (10,10) give a
            // start of (140,190); the end point gets the same shift.
            Vector2D offset = GetParentPosition(objectIndex);
            Vector2D start = startPosition + offset - _offsets[objectIndex];
            Vector2D end = endPosition + offset - _offsets[objectIndex];

            var referenceNode = new ReferenceNode
            {
                Node = _referencedObjects[objectIndex],
                StartPosition = start,
                EndPosition = end,
                Duration = duration
            };
            _render.RenderedObjects.Add(referenceNode);

            // All over an empty list is true, so the first flight always posts the start state;
            // later flights post it only if every recorded start differs in both X and Y.
            if (_anticipatorsByReels.All(a => a.HasValue && a.Value.StartPosition.X != start.X && a.Value.StartPosition.Y != start.Y))
            {
                // Posts the convention's state name, fly, to the wrapper's parent.
                _referencedObjects[objectIndex].Parent.PostStateMachineEvent(_animationConvention.GetStartStateName());
            }

            _anticipatorsByReels.Add(new ReelAnticipatorInfo(start, _referencedObjects[objectIndex]));
        }

        public void Stop(Vector2D startPosition, Vector2D endPosition, int objectIndex)
        {
            Vector2D offset = GetParentPosition(objectIndex);
            Vector2D start = startPosition + offset - _offsets[objectIndex];

            // Exact equality matches because Stop computes start from the same inputs as Start, as
            // long as the parent has not moved in between.
            List<ReelAnticipatorInfo?> currentObjectsOfReel =
                _anticipatorsByReels.Where(a => a.HasValue && a.Value.StartPosition.X == start.X && a.Value.StartPosition.Y == start.Y).ToList();
            for (int i = 0; i < currentObjectsOfReel.Count; i++)
            {
                ReelAnticipatorInfo? info = currentObjectsOfReel[i];
                if (info.HasValue)
                {
                    _anticipatorsByReels.Remove(info);
                    // One drawn node is removed per matching record: the first one with the same
                    // start.
                    var anim = _render.RenderedObjects.FirstOrDefault(node => node.StartPosition.X == start.X &&
                                                                              node.StartPosition.Y == start.Y);
                    if (anim != null)
                    {
                        _render.RenderedObjects.Remove(anim);
                    }
                }
            }


        }

        private Vector2D GetParentPosition(int objectIndex)
        {
            if (_referencedObjects == null)
            {
                return Vector2D.Zero;
            }

            // Subtracting the render's parent position puts the result in the render object's
            // coordinate space.
            Vector2D renderOffset = _render.Parent.TransformModel.Position;

            return _referencedObjects[objectIndex].Parent.TransformModel.WorldTransform.Position - renderOffset;
        }
    }
}
