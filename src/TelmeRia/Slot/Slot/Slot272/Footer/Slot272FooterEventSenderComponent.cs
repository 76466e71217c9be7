/*
 * Sends the footer's win event for each spin, carrying the win amount and free spins amount. It
 * sends nothing when the condition registered as "IsMegaSymbolMultiplier" holds for the current
 * and previous responses, so mega-symbol multiplier spins produce no Win message from here.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.SlotEventSenders;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot272.Footer
{
    // ReSharper disable once InconsistentNaming
    internal class Slot272FooterEventSenderComponent : FooterEventSenderComponent
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IConditionProvider _conditionProvider;

        public Slot272FooterEventSenderComponent(IEventAggregator eventAggregator, IConditionProvider conditionProvider)
        {
            _eventAggregator = eventAggregator;
            _conditionProvider = conditionProvider;
        }

        protected override void SendWinMessage(SpinResponse current, SpinResponse previous)
        {
            // The condition is resolved by name from the provider on every call rather than
            // cached.
            var isMegaSymbol = _conditionProvider.GetCondition<IResponseCondition<SpinResponse>>("IsMegaSymbolMultiplier").IsSatisfied(current, previous);
            if (isMegaSymbol)
                return;
            
            _eventAggregator.SendMessage(new SlotEvents.Win(current.WinAmount, current.FreeSpinsAmount));
        }
    }
}
