/*
 * Keeps the config and event aggregator that each bank processor is built with, and turns green
 * and black icon wins, bank price changes, respin wins and retriggers into messages sent through
 * that aggregator. Subclasses build their animations in GetBankIconAnimation and call these
 * protected helpers from it. The helpers keep no state, so each call sends one new message.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Slot.Slot242;
using TelmeRia.Slot.Slot.Slot242.Sticky;
using TelmeRia.Slot.Slot.Slot287.Config;
using TelmeRia.Slot.SlotCommon.Slot242;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Utils;
using RespinEvents = TelmeRia.Slot.Events.RespinEvents;

namespace TelmeRia.Slot.Slot.Slot287.Banks
{
    /// <summary>
    /// Shared event helpers for the processors; every win or price change reaches the UI only
    /// through these messages.
    /// </summary>
    abstract class Slot287BaseBankProcessor : ISlot287BankProcessor
    {
        protected IEventAggregator EventAggregator { get; }
        protected Slot287Config SlotConfig { get; }

        protected Slot287BaseBankProcessor(Slot287Config slotConfig, IEventAggregator eventAggregator)
        {
            SlotConfig = slotConfig;
            EventAggregator = eventAggregator;
        }

        protected void OnGreenIconWinUpdate(double amount)
        {
            // Green icon wins go out as the copper pig event, matching the controller's routing of
            // GetCopperPigAnimation to the green processor.
            EventAggregator.SendMessage(new Slot242Events.OnCopperPigWinUpdate(amount));
        }

        protected void OnBlackIconWinUpdate(double amount)
        {
            // Black icon wins go out as the red pig event, the pair of GetRedPigAnimation in the
            // controller.
            EventAggregator.SendMessage(new Slot242Events.OnRedPigWinUpdate(amount));
        }

        protected void OnBankPriceUpdate()
        {
            // The message carries no value, so it only signals that the price changed.
            EventAggregator.SendMessage(new Slot242Events.OnPigPriceUpdate());
        }

        protected void OnRespinWinUpdate(double amount)
        {
            // Uses the shared respin event set through the alias at the top, not the Slot242
            // events.
            EventAggregator.SendMessage(new RespinEvents.Update(amount));
        }

        protected void OnRespinRetrigger()
        {
            EventAggregator.SendMessage(new Slot242Events.OnRespinRetrigger());
        }

        /// <summary>
        /// Implementations must return a non-null action even for an empty icon list, and may
        /// replace alreadyStickedIcons.
        /// </summary>
        public abstract AbstractIntervalAction GetBankIconAnimation(ref List<Slot242StickedIcon> alreadyStickedIcons, List<Slot242StickedIcon> icons);
    }
}
