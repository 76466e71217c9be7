/*
 * Builds the machine's jackpot list from item data providers that a subclass supplies, initializes
 * each provider, and exposes the item each one holds. Lookups by name or id search that list.
 * InitializeItems disposes earlier providers before taking new ones, so it can run again. Dispose
 * releases the providers before the base component.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Components;

namespace TelmeRia.Shared.Slot.Components.Jackpot.DataProviders
{
    /// <summary>
    /// A machine's jackpots: on Initialize each item the machine lists gets its data provider, which
    /// sets it from the start of the game; Update brings every item up to date with the latest
    /// response.
    /// </summary>
    public abstract class JackpotDataProviderComponent : SlotComponent, IJackpotDataProvider
    {
        /// <summary>
        /// Owned providers: each is initialized in InitializeItems and disposed by DisposeProviders
        /// before replacement or on Dispose.
        /// </summary>
        private IList<IJackpotItemDataProvider> _itemProviders = new List<IJackpotItemDataProvider>();

        /// <summary>
        /// Starts empty, so a lookup before Initialize throws from First instead of hitting null.
        /// </summary>
        public IReadOnlyList<IJackpotItem> Items { get; private set; } = new List<IJackpotItem>();

        public override void Initialize()
        {
            base.Initialize();
            InitializeItems();
        }

        public void InitializeItems()
        {
            // On the first call the list is still empty, so nothing is disposed.
            DisposeProviders();
            // ToList runs GetItems once, so later loops never enumerate a lazy sequence again.
            _itemProviders = GetItems().ToList();
            foreach (var provider in _itemProviders)
            {
                provider.Initialize();
            }

            // Read only after every provider has run Initialize; the order follows GetItems.
            Items = _itemProviders.Select(p => p.JackpotItem).ToList();
        }

        public IJackpotItem GetJackpotItemByName(NamedJackpot jackpotName)
        {
            // First throws InvalidOperationException when no item has the name; with duplicate
            // names the earliest item wins.
            return Items.First(i => i.Name == jackpotName);
        }

        public IJackpotItem GetJackpotItemById(long jackpotId)
        {
            return Items.First(i => i.Id == jackpotId);
        }

        public void Update()
        {
            foreach (var provider in _itemProviders)
            {
                provider.Update();
            }
        }

        protected abstract IEnumerable<IJackpotItemDataProvider> GetItems();

        protected abstract IJackpotItemDataProvider CreateItemDataProvider(IJackpotItem item);

        protected IJackpotItem CreateItem(int id, NamedJackpot name)
        {
            return new JackpotItem(id, name);
        }

        public override void Dispose()
        {
            DisposeProviders();
            base.Dispose();
        }

        private void DisposeProviders()
        {
            foreach (var provider in _itemProviders)
            {
                provider.Dispose();
            }

            // Cleared so a later Dispose or re-initialization never disposes the same providers
            // twice.
            _itemProviders.Clear();
        }
    }
}
