/*
 * Temporarily raises a component's draw order. BringToFront saves the current order and applies
 * the front value, and ReturnToBack restores the saved value.
 */
using TelmeRia.Slot.SlotCommon.DrawOrderController;
using Monosyne.Components;

namespace TelmeRia.Slot.Components.DrawOrder
{
    public class DrawOrderController : IDrawOrderController
    {
        private readonly int _frontDrawOrder;
        private readonly GameComponent _target;

        private int _regularDrawOrder;

        public DrawOrderController(GameComponent target, int frontDrawOrder = 999)
        {
            _target = target;
            _frontDrawOrder = frontDrawOrder;
        }

        public void BringToFront()
        {
            // A second BringToFront without ReturnToBack saves the front value as the regular one.
            _regularDrawOrder = _target.DrawOrder;
            _target.DrawOrder = _frontDrawOrder;
        }

        public void ReturnToBack()
        {
            // Before any BringToFront, this restores 0, the default of the saved field.
            _target.DrawOrder = _regularDrawOrder;
        }
    }
}
