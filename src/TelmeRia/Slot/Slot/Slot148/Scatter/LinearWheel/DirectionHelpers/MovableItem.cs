/*
 * Adapts a scene node into a wheel item with a fixed Id. Position reads and writes the node's
 * local transform. WorldX reads its world transform, which the helpers use for hit tests against
 * the stop holder.
 */
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Migration;

namespace TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel.DirectionHelpers
{
    public class MovableItem : IMovableItem
    {
        public int Id { get; }

        private readonly AbstractNode _sceneItem;

        public Vector2D Position
        {
            get => _sceneItem.TransformModel.Position;
            set => _sceneItem.TransformModel.Position = value;
        }

        public float X => Position.X;
        public float Y => Position.Y;
        public float WorldX => _sceneItem.TransformModel.WorldTransform.Position.X;

        public MovableItem(int id, AbstractNode item)
        {
            Id = id;
            _sceneItem = item;
        }
    }
}
