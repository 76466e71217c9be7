/*
 * Shows a static anticipator at given positions through an IReferenceAnticipatorsRender. Start
 * shifts the position by the offset, adds a ReferenceAnticipator to the render list and records
 * the position. Stop removes the records and render entries at exactly that shifted position. The
 * shared object's first child gets the start state when the new position differs in X and Y from
 * every recorded one, and the stop state once the last record is removed.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.ReferenceAnticipators;
using ReelsEngine.V2ToV3Migration;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot178.Animation.Reference
{
    internal class Slot178StaticReferenceActivator
    {
        protected readonly GameComponent _referencedObject;
        protected readonly List<IconAnimInfo?> _anticipatorsByReels;
        protected readonly AnimationNameConvention _animationConvention;
        protected readonly IReferenceAnticipatorsRender _render;
        /// <summary>
        /// Subtracted from every incoming position in both Start and Stop, so positions passed to
        /// Start and Stop match after the shift.
        /// </summary>
        protected readonly Vector2D _offset;

        public Slot178StaticReferenceActivator(
            GameComponent referencedObject,
            AnimationNameConvention animationConvention,
            IReferenceAnticipatorsRender render,
            Vector2D offset
        )
        {
            this._offset = offset;
            this._animationConvention = animationConvention;
            this._render = render;
            _anticipatorsByReels = new List<IconAnimInfo?>();
            _referencedObject = referencedObject.Wrap();
        }

        public void Start(Vector2D position)
        {
            if (_referencedObject == null) return;
            Vector2D start = position - _offset;

            var reference = new ReferenceAnticipator
            {
                Anticipator = _referencedObject,
                Position = start
            };
            _render.Anticipators.Add(reference);

            // An empty list passes All, so the first Start posts the start state; a null record,
            // or one sharing X or Y, blocks it.
            if (_anticipatorsByReels.All(a => a != null && a.Value.Position.X != start.X && a.Value.Position.Y != start.Y))
            {
                _referencedObject.GetChildren()[0].PostStateMachineEvent(this._animationConvention.GetStartStateName());
            }
            _anticipatorsByReels.Add(new IconAnimInfo(start, _referencedObject));
        }

        public void Stop(Vector2D position)
        {
            var pos = position - _offset;
            // Uses exact float equality on the shifted position, so Stop must receive the same
            // position that was passed to Start.
            var finishedAnticipators = this._anticipatorsByReels.Where(a => a != null && a.Value.Position.X == pos.X && a.Value.Position.Y == pos.Y).ToList();

            for (var i = 0; i < finishedAnticipators.Count; i++)
                {
                    var anticipatorsByReel = finishedAnticipators[i];
                    if (anticipatorsByReel != null)
                    {
                        this._anticipatorsByReels.Remove(anticipatorsByReel);
                        
                        // Removes one render entry per matched record.
                        var toRemove = this._render.Anticipators.FirstOrDefault(i => i.Position.X == pos.X && i.Position.Y == pos.Y);
                        if (toRemove != null) this._render.Anticipators.Remove(toRemove);

                        // Posting the stop state only when the list is empty keeps the animation
                        // running while other positions are still active.
                        if (this._anticipatorsByReels.Count == 0)
                        {
                            anticipatorsByReel.Value.Anticipator.GetChildren()[0].PostStateMachineEvent(this._animationConvention.GetStopStateName());
                        }
                        
                    }
                }
        }
    }

    /// <summary>
    /// Pairs a shifted position with the anticipator object that is shown there.
    /// </summary>
    internal struct IconAnimInfo
    {
        public readonly Vector2D Position;
        public readonly GameComponent Anticipator;

        public IconAnimInfo(Vector2D position, GameComponent anticipator)
        {
            Position = position;
            Anticipator = anticipator;
        }
    }
}
