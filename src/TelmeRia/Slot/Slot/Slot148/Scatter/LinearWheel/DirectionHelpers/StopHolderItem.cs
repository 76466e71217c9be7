/*
 * Stop marker built from a scene node. Its local X and bounding width are copied once at
 * construction, while WorldX is read live. The helpers use its Width as the width of every item.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Migration;

namespace TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel.DirectionHelpers
{
    public class StopHolderItem : HolderItem, IStopHolderItem
    {
        private readonly AbstractNode _sceneItem;

        public float WorldX => _sceneItem.TransformModel.WorldTransform.Position.X;
        public float Width { get; set; }

        public StopHolderItem(AbstractNode item)
        {
            _sceneItem = item;
            X = item.TransformModel.Position.X;
            Width = item.BoundingRect.Width;
        }
    }
}
