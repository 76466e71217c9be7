/*
 * Plays a reference animation for reel positions. The given scene object is wrapped in a reference
 * model node, and each Start registers a render entry moving from a start to an end point and
 * records that start. The parent's start state is posted when the new position clashes with no
 * tracked one. Stop drops the records and render entries for a position and posts the stop state
 * once none remain. Positions are shifted by a fixed offset before they are stored or compared.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.Common.ReferenceObjects;
using TelmeRia.Slot.ReferenceAnticipators;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using ReferenceSceneObject = TelmeRia.Shared.Slot.Common.ReferenceObjects.ReferenceSceneObject;

namespace TelmeRia.Slot.Slot.Slot122.ReferenceObjects
{
    internal class Slot122ReferenceObjectActivator
    {
        private readonly AbstractNode _referencedObject;
        /// <summary>
        /// Records of started positions, already shifted by the offset, which Stop matches against.
        /// </summary>
        private readonly List<ReelAnticipatorInfo?> _anticipatorsByReels;

        private readonly AnimationNameConvention _animationConvention;
        private readonly MovableReferenceRenderNode _render;
        private readonly Monosyne.Vector2D _offset;
        public Slot122ReferenceObjectActivator(AbstractNode referencedObject, AnimationNameConvention animationConvention, MovableReferenceRenderNode render, Monosyne.Vector2D offset)
        {
            _offset = offset;
            _animationConvention = animationConvention;
            _render = render;
            _anticipatorsByReels = new List<ReelAnticipatorInfo?>();

            // The object is moved under a new reference model node that takes its place in the
            // original parent, so _referencedObject.Parent is that original parent.
            var parent = referencedObject.Parent;
            var referenceModel = new ReferenceModelNode(referencedObject.Game);

            parent.RemoveChild(referencedObject);

            referenceModel.AddChild(referencedObject);
            parent.AddChild(referenceModel);

            _referencedObject = referenceModel;
        }

        public void Start(Monosyne.Vector2D startPosition, Monosyne.Vector2D endPosition, int duration)
        {
            if (_referencedObject == null) return;
            // Example: a start of (300, 200) with an offset of (100, 50) is stored as (200, 150).
            var offsetedStartPosition = startPosition - _offset;
            var offsetedEndPosition = endPosition - _offset;

            var referenceObject = new ReferenceSceneObject
            {
                SceneObject = _referencedObject,
                StartPosition = offsetedStartPosition,
                EndPosition = offsetedEndPosition,
                Duration = duration
            };
            _render.RenderedObjects.Add(referenceObject);

            // All is true on an empty list, so the first Start always posts the start state; later
            // calls post it only when every record differs from the new position in both X and Y.
            if (_anticipatorsByReels.All(a => a.HasValue && a.Value.StartPosition.X != offsetedStartPosition.X && a.Value.StartPosition.Y != offsetedStartPosition.Y))
            {
                _referencedObject.Parent.PostStateMachineEvent(_animationConvention.GetStartStateName());
            }

            _anticipatorsByReels.Add(new ReelAnticipatorInfo(offsetedStartPosition, _referencedObject));
        }

        public void Stop(Monosyne.Vector2D startPosition, Monosyne.Vector2D endPosition)
        {
            var offsetedStartPosition = startPosition - _offset;
            var offsetedEndPosition = endPosition - _offset;

            // Every record with the same shifted start position is removed, and for each one the
            // first render entry at that position is dropped as well.
            var foundAnticipators = _anticipatorsByReels.Where(a => a != null && a.Value.StartPosition.X == offsetedStartPosition.X && a.Value.StartPosition.Y == offsetedStartPosition.Y).ToList();
            for (var index = 0; index < foundAnticipators.Count; index++)
            {
                var anticipatorInfo = foundAnticipators[index];
                if (anticipatorInfo == null) continue;
                _anticipatorsByReels.Remove(anticipatorInfo);

                var searchedReference = _render.RenderedObjects.FirstOrDefault(i => i.StartPosition.X == offsetedStartPosition.X && i.StartPosition.Y == offsetedStartPosition.Y);
                if (searchedReference != null)
                {
                    _render.RenderedObjects.Remove(searchedReference);
                }
                // The stop state is posted only once no records remain.
                if (_anticipatorsByReels.Count == 0)
                {
                    anticipatorInfo.Value.SceneObject.GetParent().PostStateMachineEvent(_animationConvention.GetStopStateName());
                }
            }
        }
    }

    /// <summary>
    /// Pairs a shifted start position with the node it was registered for.
    /// </summary>
    internal struct ReelAnticipatorInfo
    {
        public readonly Monosyne.Vector2D StartPosition;
        public readonly Monosyne.Components.GameComponent SceneObject;

        public ReelAnticipatorInfo(Monosyne.Vector2D startPosition, Monosyne.Components.GameComponent sceneObject)
        {
            StartPosition = startPosition;
            SceneObject = sceneObject;
        }
    }
}
