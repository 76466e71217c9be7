/*
 * Animates a referenced node through a movable reference render with an offset. Initialize binds
 * them, Start moves between two positions over a duration, and Stop takes a start position.
 */
using Monosyne;
using Monosyne.Scene.V3;
using TelmeRia.Shared.Slot.Common.ReferenceObjects;

namespace TelmeRia.Slot.Slot.Slot135.ReferenceAnimation
{
    /// <summary>
    /// Create animation for object
    /// </summary>
    internal interface IReferenceObjectActivator
    {
        void Initialize(AbstractNode referencedObject, MovableReferenceRenderNode render, Vector2D offset);
        void Start(Vector2D startPosition, Vector2D endPosition, int duration);
        void Stop(Vector2D startPosition);
        void Deinitialize();
    }
}
