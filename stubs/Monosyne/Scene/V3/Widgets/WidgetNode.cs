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

        /// <summary>From now on the widget accepts every touch sent to it, so none reaches the nodes beneath.</summary>
        public void AcceptAllTouchEvent()
        {
            TouchEvent += (widget, touch) => touch.Accept();
        }

        /// <summary>Whether the world point falls in the widget's touchable area.</summary>
        public bool IsInPoint(Point worldPoint)
        {
            var local = CalculateTransformModel().InvertTransformVector(new Vector2D(worldPoint.X, worldPoint.Y));
            var area = TouchableArea;
            return local.X >= area.X && local.X < area.X + area.Width && local.Y >= area.Y && local.Y < area.Y + area.Height;
        }

        /// <summary>Sends the event to the widget, through its event filters first.</summary>
        public void SendEvent(Event e) => DeliverEvent(e);

        protected override void OnEvent(Event e)
        {
            if (e is AbstractTouchEvent touch) TouchEvent?.Invoke(this, touch);
            else base.OnEvent(e);
        }
    }
}
