using Slots.Common;
using TelmeRia.Slot.Events.BetEvents;

namespace TelmeRia.Shared.Slot.Components.Jackpot.DataProviders
{
    /// <summary>
    /// Keeps one jackpot item up to date: Initialize sets it from the start of the game, Update from
    /// the latest response when CanUpdate allows, and a bet change recalculates it for the new total
    /// bet. It listens for bet changes until disposed.
    /// </summary>
    public abstract class JackpotItemDataProviderBase : IJackpotItemDataProvider, IListener<BetChanged>
    {
        protected readonly IEventAggregator EventAggregator;

        public IJackpotItem JackpotItem { get; }

        protected JackpotItemDataProviderBase(IJackpotItem item, IEventAggregator eventAggregator)
        {
            JackpotItem = item;
            EventAggregator = eventAggregator;
            EventAggregator.AddListener(this);
        }

        public abstract void Initialize();

        public void Update()
        {
            if (CanUpdate())
            {
                UpdateItem();
            }
        }

        public virtual void Handle(BetChanged message)
        {
            JackpotItem.Recalculate(message.TotalBet);
        }

        protected abstract bool CanUpdate();

        protected abstract void UpdateItem();

        public virtual void Dispose()
        {
            EventAggregator.RemoveListener(this);
        }
    }
}
