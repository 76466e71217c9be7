/*
 * Tracks flying objects for the movable render node and switches the fly animation state. Start
 * adds a flying entry to the render list and records its end position. Stop removes the records
 * whose end matches exactly. The start state goes to the object's first child when the new end
 * differs in X and Y from every recorded end. The stop state goes out once the last record is
 * removed. Every entry shares the one wrapped object given to the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Common.ReferenceObjects;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Slot.Slot.Slot122.ReferenceObjects;
using TelmeRia.Slot.ReferenceAnticipators;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Models;
using ReelAnticipatorInfo = TelmeRia.Slot.Slot.Slot122.ReferenceObjects.ReelAnticipatorInfo;

namespace TelmeRia.Slot.Slot.Slot178.Animation.Reference
{
    internal class Slot178ReferenceObjectActivator
    {
        protected readonly GameComponent _referencedObject;
        /// <summary>
        /// One record per Start; despite the StartPosition name, each one holds the flight's end
        /// position.
        /// </summary>
        protected readonly List<ReelAnticipatorInfo?> _anticipatorsByReels;
        protected readonly AnimationNameConvention _animationConvention;
        protected readonly IReference178FlyingObjectConteiner _render;

        public Slot178ReferenceObjectActivator(
            GameComponent referencedObject,
            AnimationNameConvention animationConvention,
            IReference178FlyingObjectConteiner render
        )
        {
            this._animationConvention = animationConvention;
            this._render = render;
            _anticipatorsByReels = new List<ReelAnticipatorInfo?>();
            _referencedObject = referencedObject.Wrap();
        }

        public void Start(Vector2D startPosition, Vector2D endPosition, int duration, float angle)
        {
            // Does nothing when the wrapped object is null.
            if (_referencedObject == null) return;
            Vector2D start = startPosition;
            var end = endPosition;

            var reference = new Slot178ReferenceFlyingObject
            {
                SceneObject = (Monosyne.Scene.V3.AbstractNode)_referencedObject,
                StartPosition = start,
                EndPosition = end,
                Duration = duration,
                Angle = angle
            };
            _render.RenderedObjectsWithAngle.Add(reference);

            // All is true on an empty list, so the first Start posts the start state. A null
            // record, or one that shares only X or only Y with the new end, blocks it.
            if (_anticipatorsByReels.All(a => a != null && a.Value.StartPosition.X != end.X && a.Value.StartPosition.Y != end.Y))
            {
                _referencedObject.GetChildren()[0].PostStateMachineEvent(this._animationConvention.GetStartStateName());
            }
            // Added after the check, so the new record is not compared with itself.
            _anticipatorsByReels.Add(new ReelAnticipatorInfo(end, _referencedObject));
        }

        public void Stop(Vector2D startPosition, Vector2D endPosition)
        {
            var end = endPosition;
            // Uses exact float equality, so Stop needs the same end value that Start received.
            var finishedAnticipators = this._anticipatorsByReels.Where(a => a != null && a.Value.StartPosition.X == end.X && a.Value.StartPosition.Y == end.Y).ToList();

            for (var i = 0; i < finishedAnticipators.Count; i++)
                {
                    var anticipatorsByReel = finishedAnticipators[i];
                    if (anticipatorsByReel != null)
                    {
                        this._anticipatorsByReels.Remove(anticipatorsByReel);
                        
                        // Removes one rendered flight per matched record, picking the first with
                        // the same end position.
                        var toRemove = this._render.RenderedObjectsWithAngle.FirstOrDefault(i => i.EndPosition.X == end.X && i.EndPosition.Y == end.Y);
                        if (toRemove != null) this._render.RenderedObjectsWithAngle.Remove(toRemove);

                        // The stop state is posted only once no records remain, so overlapping
                        // flights keep the animation running.
                        if (this._anticipatorsByReels.Count == 0)
                        {
                            anticipatorsByReel.Value.SceneObject.GetChildren()[0].PostStateMachineEvent(
                                this._animationConvention.GetStopStateName());
                        }
                        
                    }
                }
        }
    }
}
