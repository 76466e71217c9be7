using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;

namespace TelmeRia.Shared.Slot.Common.ReferenceObjects
{
    /// <summary>
    /// One flight drawn by a MovableReferenceRenderNode: the scene object drawn, the positions it flies
    /// between (in the render node's space) and the flight time in milliseconds. MoveAction is built
    /// when the flight is first drawn.
    /// </summary>
    public class ReferenceSceneObject
    {
        public AbstractNode SceneObject;

        public Vector2D StartPosition;

        public Vector2D EndPosition;

        public float Duration;

        public InterpolateIntervalAction<Vector2D> MoveAction;
    }
}
