// Stand-in for the engine's Monosyne.Scene.V3.Widgets.CheckBoxNode: a button that is checked or not; a click
// turns it over; StateChanged tells of each event its state machine gets.
using System;
using Monosyne.Events;
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Widgets
{
    public class CheckBoxNode : AbstractButtonNode
    {
        public CheckBoxNode(Game game) : base(game)
        {
            Clicked += () => Checked = !Checked;
            StateMachine.EventPosted += e => StateChanged?.Invoke(e);
        }

        /// <summary>Raised with every event that goes to the check box's state machine.</summary>
        public event Action<Event> StateChanged;
    }
}
