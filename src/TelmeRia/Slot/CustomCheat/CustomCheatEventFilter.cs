/*
 * Adds itself to a scene's event filter list and removes itself again, either when Enable is set
 * or when it handles its first event.
 */
using Monosyne.Components;
using Monosyne.Events;
using Monosyne.Events.Filters;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.CustomCheat
{
    internal class CustomCheatEventFilter : AbstractEventFilter
    {
        private readonly GameComponent _scene;

        public CustomCheatEventFilter(GameComponent scene)
        {
            _scene = scene;
        }

        /// <summary>
        /// The filter takes itself out of the scene's filter list as soon as it sees an event, and
        /// returns true for that event. Setting Enable to true again is needed to handle another
        /// one.
        /// </summary>
        public override bool FilterEvent(IEventListener listener, Event e)
        {
            _scene.GetEventFilters().Remove(this);
            return true;
        }

        public bool Enable
        {
            set
            {
                if (value)
                {
                    _scene.GetEventFilters().Add(this);
                }
                else
                {
                    _scene.GetEventFilters().Remove(this);
                }
            }
        }
    }
}
