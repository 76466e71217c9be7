/*
 * Maps a feature-bet indicator's enabled flag onto its scene state machine and switches click
 * handling on or off. A guard ensures the base click subscription changes only when the requested
 * state actually differs.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using TelmeRia.Slot.Components.FeatureBet;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot256
{
    public class Slot256FeatureBetIndicator : FeatureBetIndicatorBase
    {
        private bool _raiseEvents = false;
        public Slot256FeatureBetIndicator(ControlNode indicator, AbstractButtonNode button) : base(indicator, button) { }

        protected override void OnIsEnabledChanged(bool value)
        {
            // An enabled indicator posts the "active" event and a disabled one posts "inactive".
            string state = value ? "active" : "inactive";

            Indicator.PostStateMachineEvent(state);
        }

		public override void UpdateView(int featureBetId, long featureBetValue)
		{
			//no amount
		}

		public void EnableIndicatorEvents(bool value)
		{
			// Repeated calls with the same value return early. For example, two calls with true
			// subscribe to clicks once, and a later false unsubscribes once.
			if (_raiseEvents == value)
			{
				return;
			}

			_raiseEvents = value;

			SubscribeOnClick(_raiseEvents);
		}
	}
}
