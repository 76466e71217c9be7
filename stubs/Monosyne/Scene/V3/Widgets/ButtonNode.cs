// Stand-in for the engine's Monosyne.Scene.V3.Widgets.ButtonNode: a push button.
using System;
using Monosyne.Events;
using Monosyne.Input;
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Widgets
{
    public class ButtonNode : AbstractButtonNode
    {
        public ButtonNode(Game game) : base(game)
        {
        }

        public ButtonNode(Game game, int capacity) : base(game, capacity)
        {
        }

        /// <summary>The action, made to cancel the button's touch before it runs, so that the press that ran it
        /// goes no further.</summary>
        public Action AddCancelTouch(Action action)
        {
            return () =>
            {
                SendEvent(new CancelTouchEvent(new Touch(TouchDeviceType.TDT_UNDEFINED, true, 0U, Point.Zero, 0L)));
                action();
            };
        }
    }
}
