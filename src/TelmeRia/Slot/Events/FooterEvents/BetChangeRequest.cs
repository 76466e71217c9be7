using System;
using TelmeRia.Slot.Events;

namespace TelmeRia.Slot.Events.FooterEvents
{
    /// <summary>
    /// The footer asks to change the bet; a listener may confirm first and then run ChangeBetAction.
    /// </summary>
    public class BetChangeRequest
    {
        /// <summary>
        /// Performs the bet change; null when the request came from the upgrade button.
        /// </summary>
        public Action ChangeBetAction { get; }
        public BetChangeType BetChangeType { get; }

        public BetChangeRequest(Action changeBetAction, BetChangeType betChangeType = BetChangeType.Regular)
        {
            ChangeBetAction = changeBetAction;
            BetChangeType = betChangeType;
        }
    }
}
