/*
 * Shared base for the pig processors. It keeps the config and event aggregator passed to its
 * constructor, and wraps each pig-related message in a protected helper. Subclasses call these
 * helpers from FuncIntervalActions, so the messages go out while the animation plays rather than
 * when it is built. Each subclass implements GetPigAnimation.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot242.Sticky;
using TelmeRia.Slot.SlotCommon.Slot242;
using Monosyne.Actions.Interval;
using Slots.Common;
using RespinEvents = TelmeRia.Slot.Events.RespinEvents;
using Slot242Events = TelmeRia.Slot.SlotCommon.Slot242.Slot242Events;

namespace TelmeRia.Slot.Slot.Slot242.PigProcessors
{
    internal abstract class Slot242BasePigProcessor : ISlot242PigProcessor
    {
        /// <summary>
        /// Implementations may replace the caller's list through the ref parameter, and may append
        /// the processed icons to it.
        /// </summary>
        public abstract AbstractIntervalAction GetPigAnimation(ref List<Slot242StickedIcon> alreadyStickedIcons,
            List<Slot242StickedIcon> icons);

        protected IEventAggregator EventAggregator { get; }
        protected Slot242Config SlotConfig { get; }

        protected Slot242BasePigProcessor(Slot242Config slotConfig, IEventAggregator eventAggregator)
        {
            SlotConfig = slotConfig;
            EventAggregator = eventAggregator;
        }

        protected void OnCopperPigWinUpdate(double amount)
        {
            EventAggregator.SendMessage(new Slot242Events.OnCopperPigWinUpdate(amount));
        }

        protected void OnRedPigWinUpdate(double amount)
        {
            EventAggregator.SendMessage(new Slot242Events.OnRedPigWinUpdate(amount));
        }

        protected void OnPigPriceUpdate()
        {
            EventAggregator.SendMessage(new Slot242Events.OnPigPriceUpdate());
        }

        protected void OnRespinWinUpdate(double amount)
        {
            // The respin win total is reported with the general RespinEvents.Update message, not a
            // Slot242 event.
            EventAggregator.SendMessage(new RespinEvents.Update(amount));
        }

        protected void OnRespinRetrigger()
        {
            EventAggregator.SendMessage(new Slot242Events.OnRespinRetrigger());
        }
    }
}
