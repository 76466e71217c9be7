/*
 * Describes one flight in the render object's list: its node, start and end points in render
 * space, and its duration.
 */
using Monosyne;
using Monosyne.Scene.V3;
using TelmeRia.Slot.Components.ReferenceAnimation;

namespace TelmeRia.Minigame.MiniGame122
{
    internal class ReferenceNode
    {
        public AbstractNode Node;
        public Vector2D StartPosition;
        public Vector2D EndPosition;
        public float Duration;
        public MovePositionAction MoveAction;
    }
}
