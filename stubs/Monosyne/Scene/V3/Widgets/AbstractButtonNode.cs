// Stand-in for the engine's Monosyne.Scene.V3.Widgets.AbstractButtonNode: a widget that is pressed; DoClick raises
// Clicked unless the button is disabled; Checked tells whether it is held down. A touch that goes down on the button
// and is lifted inside it, not cancelled in between, clicks it, once the button's touch handlers have had the release;
// the button takes the touch, so it reaches no node beneath.
using System;
using Monosyne.Events;
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Widgets
{
    public class AbstractButtonNode : WidgetNode
    {
        private bool _pressed;

        public AbstractButtonNode(Game game) : base(game)
        {
        }

        public AbstractButtonNode(Game game, int capacity) : base(game, capacity)
        {
        }

        public event Action Clicked;

        /// <summary>Whether the button is held down (a check box: checked).</summary>
        public bool Checked { get; set; }

        public void DoClick()
        {
            if (!Disabled) Clicked?.Invoke();
        }

        protected override void OnEvent(Event e)
        {
            base.OnEvent(e);
            if (e is TouchEvent down)
            {
                _pressed = true;
                down.Accept();
            }
            else if (e is CancelTouchEvent) _pressed = false;
            else if (e is UpEvent up && _pressed)
            {
                _pressed = false;
                if (IsInPoint(SceneTouchRouter.ToWorld(Game, up.Touch.Location))) DoClick();
            }
        }
    }
}
