/*
 * Builds one page of a store from scene nodes and keeps each item's look, price and touch state in
 * step with incoming item info. InitComponent has to run first: it asks the subclass's GetNextItem
 * for items by index until it gets null, stores each by Id, and hooks its click so that
 * ItemClicked is raised with the page id and item id. Later updates look items up by ItemId in
 * that shared dictionary and turn the item's state into a state-machine event. PreventClicks and
 * RestoreClickState work as a pair: the first saves each item's touchable state and then disables
 * it, and the second puts the saved state back. Dispose unhooks the click handlers.
 */
using System;
using System.Collections.Generic;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Utils;
using TelmeRia.Shared.Slot.SlotMarket;

namespace TelmeRia.Slot.Slot.Slot185.FarmMarket
{
	public abstract class AbstractSlotStorePage : IDisposable
	{
		public event Action<int, int> ItemClicked;
		public int PageId { get; }

		/// <summary>
		/// Keyed by each item's Id; in this class only InitPageItems adds to it.
		/// </summary>
		protected readonly Dictionary<int, AbstractSlotStoreItem> PageItems;
		private bool _disposed;

		protected AbstractSlotStorePage(int pageId)
		{
			PageItems = new Dictionary<int, AbstractSlotStoreItem>();
			PageId = pageId;
		}

		public virtual void InitComponent(AbstractNode rootSceneObject)
		{
			InitPageItems(rootSceneObject);
		}

		public virtual void UpdatePageItemsState(List<SlotStoreItemInfo> itemsInfo)
		{
			itemsInfo.ForEach(UpdatePageItemState);
		}

		public void UpdatePageItemState(SlotStoreItemInfo itemInfo)
		{
			// An ItemId that is not on this page leaves item null, and that null is still passed
			// on to the overload.
			PageItems.TryGetValue(itemInfo.ItemId, out var item);
			UpdatePageItemState(item, itemInfo);
		}

		public void SetTouchableForAllItems(bool enable)
		{
			PageItems.Keys.ForEach(id => SetItemTouchable(id, enable));
		}

		public void SetItemTouchable(int id, bool value)
		{
			if (PageItems.TryGetValue(id, out var item))
			{
				item.SetItemTouchable(value);
			}
		}

		public void UpdateAvailabilityToBuy(List<SlotStoreItemInfo> itemsInfo)
		{
			itemsInfo.ForEach(itemInfo =>
			{
				PageItems.TryGetValue(itemInfo.ItemId, out var item);
				UpdateAvailabilityToBuy(item, itemInfo);
			});
		}

		public void BuyItem(SlotStoreItemInfo itemInfo)
		{
			PageItems.TryGetValue(itemInfo.ItemId, out var item);
			BuyItem(item, itemInfo);
		}

		public void PreventClicks()
		{
			foreach (var itemPair in PageItems)
			{
				itemPair.Value.SaveTouchableState();
				itemPair.Value.SetItemTouchable(false);
			}
		}

		public void RestoreClickState()
		{
			foreach (var itemPair in PageItems)
			{
				itemPair.Value.RestoreTouchableState();
			}
		}

		protected virtual void BuyItem(AbstractSlotStoreItem item, SlotStoreItemInfo itemInfo)
		{
			item.PostItemStateMachineEvent("win");
		}

		protected abstract AbstractSlotStoreItem GetNextItem(AbstractNode rootSceneObject, int iteration);

		protected virtual void UpdatePageItemState(AbstractSlotStoreItem item, SlotStoreItemInfo itemInfo)
		{
			UpdateAvailabilityToBuy(item, itemInfo);
			UpdateItemPrice(item, itemInfo);
		}

		protected virtual void UpdateItemPrice(AbstractSlotStoreItem item, SlotStoreItemInfo itemInfo)
		{
			item.SetPriceText(itemInfo.ItemPrice.ToCommaSeparatedString());
		}

		protected virtual void InitPageItems(AbstractNode rootSceneObject)
		{
			AbstractSlotStoreItem product;
			var iteration = -1;
			// Starting at -1 with a pre-increment makes the first call use index 0, so indexes run
			// 0, 1, 2 and so on until the first null; Dictionary.Add throws if two items share an
			// Id.
			while ((product = GetNextItem(rootSceneObject, ++iteration)) != null)
			{
				product.SubscribeItemClickAction(product, OnItemClicked);
				PageItems.Add(product.Id, product);
			}
		}

		protected virtual void OnItemClicked(AbstractSlotStoreItem pageItem)
		{
			ItemClicked?.Invoke(PageId, pageItem.Id);
		}

		protected virtual void UpdateAvailabilityToBuy(AbstractSlotStoreItem item, SlotStoreItemInfo itemInfo)
		{
			// CanNotBuy still leaves the item touchable, and any state other than these three
			// posts no event at all.
			if (itemInfo.ItemState == StoreItemState.CanNotBuy)
			{
				item.PostItemStateMachineEvent("dis");
				item.SetItemTouchable(true);

			}
			else if (itemInfo.ItemState == StoreItemState.CanBuy)
			{
				item.PostItemStateMachineEvent("up");
			}
			else if (itemInfo.ItemState == StoreItemState.WasBought)
			{
				item.PostItemStateMachineEvent("static");
			}
		}

		public void Dispose()
		{
			if (_disposed) return;

			// _disposed is false at this point, so the flag passed is true and the handlers get
			// unhooked; the flag is set afterwards so that a second Dispose returns at once.
			Dispose(!_disposed);
			_disposed = true;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!disposing) return;

			PageItems.Values.ForEach(item =>
			{
				item.UnsubscribeItemClickAction();
			});
		}
	}

}
