// Stand-in for the engine's Monosyne.Scene.V3.Widgets.AbstractButtonNode: a widget that is pressed; DoClick raises
// Clicked unless the button is disabled; Checked tells whether it is held down.
using System;
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Widgets
{
    public class AbstractButtonNode : WidgetNode
    {
        public AbstractButtonNode(Game game) : base(game)
        {
        }

        public event Action Clicked;

        /// <summary>Whether the button is held down (a check box: checked).</summary>
        public bool Checked { get; set; }

        public void DoClick()
        {
            if (!Disabled) Clicked?.Invoke();
        }
    }
}
