// Stand-in for the engine's Monosyne.Scene.V3.Widgets.WidgetNode: a control that can be touched; a touch event
// sent to it raises TouchEvent, other events go to its state machine.
using System;
using Monosyne.Events;

namespace Monosyne.Scene.V3.Widgets
{
    public class WidgetNode : ControlNode
    {
        public WidgetNode(Game game) : base(game)
        {
        }

        public WidgetNode(Game game, int capacity) : base(game, capacity)
        {
        }

        public event Action<WidgetNode, AbstractTouchEvent> TouchEvent;

        public bool Disabled { get; set; }

        public Rectangle TouchableArea { get; set; }

        protected override void OnEvent(Event e)
        {
            if (e is AbstractTouchEvent touch) TouchEvent?.Invoke(this, touch);
            else base.OnEvent(e);
        }
    }
}
