// Stand-in for the engine's Monosyne.Scene.V2.Widgets.AbstractButton: a V2 scene object that is pressed; Click
// raises Clicked.
using System;

namespace Monosyne.Scene.V2.Widgets
{
    public class AbstractButton : SceneObject
    {
        public AbstractButton(Game game) : base(game)
        {
        }

        public event Action Clicked;

        /// <summary>Whether the button is held down.</summary>
        public bool Down { get; set; }

        public void Click() => Clicked?.Invoke();
    }
}
