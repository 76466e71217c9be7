/*
 * Drives a reference copy of a scene object that flies between positions, tracking each active
 * flight by its start point. Initialize wraps the source object in a ReferenceModelNode under its
 * original parent and sets its blend state. Start converts positions to holder space, adds a
 * flight to the render node's list and records it. Stop removes every record at the given start,
 * together with a matching rendered flight, and plays the stop state once no records remain.
 */
using TelmeRia.Slot.ReferenceAnticipators;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.Common.ReferenceObjects;

namespace TelmeRia.Slot.Slot.Slot135.ReferenceAnimation
{
    internal class ReferenceObjectActivator : IReferenceObjectActivator
    {
        protected readonly AnimationNameConvention AnimationConvention;
        protected ReferenceModelNode ReferencedObject;
        /// <summary>
        /// Records active flights by holder-local start position. Start adds one entry per call and
        /// Stop removes them, so the count decides when the stop state plays.
        /// </summary>
        protected List<ObjectInfo?> AnticipatorsByReels;
        protected MovableReferenceRenderNode Render;
        protected Vector2D Offset;

        public ReferenceObjectActivator(AnimationNameConvention animationConvention)
        {
            AnimationConvention = animationConvention;
        }

        public virtual void Initialize(
            AbstractNode referencedObject,
            MovableReferenceRenderNode render,
            Vector2D offset)
        {
            Offset = offset;
            Render = render;
            AnticipatorsByReels = new List<ObjectInfo?>();
            // The blend state is set on the original object before it is moved into the wrapper.
            CorrectBlendMode(referencedObject);
            // Re-parents the object: it is detached from its parent and placed inside the new
            // reference model, which then takes its place under the same parent. State events
            // therefore go to Children[0] of the model.
            var parent = referencedObject.Parent;
            var refModel = new ReferenceModelNode(referencedObject.Game);
            parent.RemoveChild(referencedObject);
            refModel.AddChild(referencedObject);
            parent.AddChild(refModel);

            ReferencedObject = refModel;
        }

        public void Start(Vector2D startPosition, Vector2D endPosition, int duration)
        {
            if (ReferencedObject == null)
            {
                return;
            }

            // Both ends are shifted by the holder offset. For example, a start of (100, 50) with
            // offset (20, 10) becomes (80, 40).
            var start = startPosition - Offset;
            var end = endPosition - Offset;

            var objectToRender = new ReferenceSceneObject
            {
                SceneObject = ReferencedObject,
                StartPosition = start,
                EndPosition = end,
                Duration = duration
            };
            
            Render.RenderedObjects.Add(objectToRender);

            // All on an empty list is true, so the first start plays the start state. Later starts
            // play it again only if every recorded start differs from this one in both X and Y.
            if (AnticipatorsByReels.All(a => a.HasValue && 
                a.Value.StartPosition.X != start.X &&
                a.Value.StartPosition.Y != start.Y))
            {
                ReferencedObject.Children[0].PostStateMachineEvent(AnimationConvention.GetStartStateName());
            }
            // Recorded even when the start state was not posted, so repeated starts at one
            // position add duplicate entries.
            AnticipatorsByReels.Add(new ObjectInfo(start, ReferencedObject));
        }

        public void Stop(Vector2D startPosition)
        {
            var start = startPosition - Offset;

            // Materialized with ToList because the loop below removes entries from
            // AnticipatorsByReels.
            var anticipators = AnticipatorsByReels.Where(a => a.HasValue && a.Value.StartPosition.X == start.X && a.Value.StartPosition.Y == start.Y).ToList();


            foreach (var anticipator in anticipators)
            {
                if (anticipator == null)
                {
                    continue;
                }

                AnticipatorsByReels.Remove(anticipator);
                // Each matched record removes at most one rendered flight: the first one found at
                // the same start.
                var obj = Render.RenderedObjects.FirstOrDefault(i => i.StartPosition.X == start.X && i.StartPosition.Y == start.Y);
                if (obj != null)
                {
                    Render.RenderedObjects.Remove(obj);
                }

                if (AnticipatorsByReels.Count == 0)
                {
                    // The stop state is posted only once the last record has been removed, even if
                    // several records were removed in this call.
                    anticipator.Value.SceneObject.Children[0].PostStateMachineEvent(AnimationConvention.GetStopStateName());
                }
            }
        }

        private void CorrectBlendMode(AbstractNode sceneObject)
        {
            // Uses the object itself when it is a RenderStatesNode, otherwise the first such node
            // found under it. With none found, the blend state is left unchanged.
            var renderStates = sceneObject as RenderStatesNode ?? sceneObject.FindByType<RenderStatesNode>().FirstOrDefault();
            if (renderStates != null)
            {
                renderStates.RenderStates.BlendState = sceneObject.Game.RenderSupport.BlendStatesManager.NonPremultAlphaBlend;
            }
        }

        public virtual void Deinitialize()
        {
        }
    }

    /// <summary>
    /// Pairs a holder-local start position with the wrapping node it belongs to.
    /// </summary>
    internal struct ObjectInfo
    {
        public readonly Vector2D StartPosition;
        public readonly AbstractNode SceneObject;

        public ObjectInfo(Vector2D startPosition, AbstractNode sceneObject)
        {
            StartPosition = startPosition;
            SceneObject = sceneObject;
        }
    }
}
